/*
 * Kills the player on contact with an obstacle that is not destroyable. It plays the hit sound,
 * shakes the camera, records the obstacle in ObstacleManager and then calls KillThePlayer.
 */
using UnityEngine;

public class InstantDeathChecker : MonoBehaviour
{
    private PlayerManager playerManager;
    private SoundManager soundManager;
    private ObstacleManager obstacleManager;
    private CameraShake cameraShake;

    void Awake()
    {
        playerManager = PlayerManager.GetInstance();
        soundManager = SoundManager.GetInstance();
        obstacleManager = ObstacleManager.GetInstance();
        cameraShake = CameraShake.GetInstance();
    }

    public void OnTriggerEnter(Collider other)
    {
        // Objects named Ramp are skipped even when tagged Obstacle, and the ObstacleBehavior may
        // sit on a parent of the collider.
        if (other.CompareTag("Obstacle") && other.name != "Ramp")
        {
            ObstacleBehavior obstacleBehavior = other.GetComponentInParent<ObstacleBehavior>();

            // The dead check stops a second obstacle from repeating the sound, the shake and the
            // kill.
            if (obstacleBehavior != null && !obstacleBehavior.destroyable && !playerManager.IsPlayerInvincible() && !playerManager.IsPlayerDead())
            {
                soundManager.PlayHitSound();
                cameraShake.StartShaking();
                obstacleManager.objectHurtBeforeDeath = other.gameObject;
                playerManager.KillThePlayer();
            }
        }
    }
}
