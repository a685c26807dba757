using UnityEngine;

/// <summary>
/// A destroyable obstacle does not kill the player.
/// </summary>
public class ObstacleBehavior : MonoBehaviour
{
    public bool destroyable;
}
