using UnityEngine;

/// <summary>
/// Marks a place in a sequence: when the sequence is activated, a free pooled object of the type
/// set for the sequence difficulty is placed here.
/// </summary>
public class ObjectPositioner : MonoBehaviour
{
    public PoolObjectType[] objectType;

    private void OnEnable()
    {
        GameObject o = PoolManager.GetInstance().GetObject(objectType[GameManager.GetInstance().sequenceDifficultyLevel]);

        if (o != null)
        {
            o.transform.position = transform.position;
            o.SetActive(true);
        }
    }
}
