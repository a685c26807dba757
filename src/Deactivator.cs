/*
 * Returns each obstacle, bonus or begin detector that enters this trigger to the pool, and ignores
 * other colliders.
 */
using UnityEngine;

public class Deactivator : MonoBehaviour
{
    private PoolManager poolManager;
    private GameManager gameManager;

    private void Awake()
    {
        poolManager = PoolManager.GetInstance();
        gameManager = GameManager.GetInstance();
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle") || other.CompareTag("Bonus") || other.CompareTag("BeginDetector"))
            poolManager.DeactivateObject(other.gameObject);
    }
}
