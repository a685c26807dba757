using UnityEngine;

/// <summary>
/// Records the obstacle that killed the player.
/// </summary>
public class ObstacleManager : MonoBehaviour
{
    private static ObstacleManager instance;

    /// <summary>
    /// A public field that other code writes; nothing in this class sets or reads it.
    /// </summary>
    public GameObject objectHurtBeforeDeath;

    private ObstacleManager()
    { }

    public static ObstacleManager GetInstance()
    {
        if (instance == null)
        {
            // Only the first call searches the scene by the object name ObstacleManager; later
            // calls return the cached component.
            instance = GameObject.Find("ObstacleManager").GetComponent<ObstacleManager>();
        }

        return instance;
    }
}
