/*
 * Pulls a pickup toward the player's raft once it touches a collider tagged Magnet. Each frame the
 * pull restarts from the pickup's current spot whenever the raft has moved, so the pickup chases a
 * moving target. The pull runs at attractionSpeed, which tracks game speed plus 6 through OnEnable
 * and the SpeedChanged event.
 */
using UnityEngine;

public class MagnetBonusAttraction : MonoBehaviour
{
    private GameManager gameManager;

    private GameObject playerRaft;
    private bool attractedByPlayer = false;
    private float attractionSpeed = 30;
    private float lerpTime;
    private float lerpingStartTime;
    private float percentageComplete;
    private bool isLerping = false;
    private Vector3 startPosition;
    private Vector3 endPosition;

    private void Awake()
    {
        gameManager = GameManager.GetInstance();
        playerRaft = GameObject.FindWithTag("Player");
        gameManager.SpeedChanged += SpeedChanged;
    }

    void Update()
    {
        bool justCalculatedTimeToReach = false;
        if (attractedByPlayer == true)
        {
            if (isLerping == false || playerRaft.transform.position != endPosition)
            {
                startPosition = transform.position;
                endPosition = playerRaft.transform.position;
                // Duration is distance over speed, so 12 units at 30 per second gives 0.4 s.
                lerpTime = (Vector3.Distance(endPosition, startPosition) / attractionSpeed);
                lerpingStartTime = Time.time;
                isLerping = true;
                justCalculatedTimeToReach = true;
            }

            if (isLerping == true)
            {
                // On a frame that has just restarted, one frame's time is added so the pickup
                // still moves. With a 0.02 s frame and a 0.4 s duration that gives 5%.
                float durationSinceStartOfLerp = Time.time - lerpingStartTime + (justCalculatedTimeToReach ? Time.deltaTime : 0);
                float percentageComplete = durationSinceStartOfLerp / lerpTime;

                transform.position = Vector3.Lerp(startPosition, endPosition, percentageComplete);

                // Vector3.Lerp clamps the fraction, so past 1 the pickup stays on the end point.
                if (percentageComplete >= 1)
                    isLerping = false;
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (attractedByPlayer == false && other.CompareTag("Magnet") == true)
        {
            attractedByPlayer = true;
        }
    }

    /// <summary>
    /// Clears the attraction each time the object is enabled, so a reused pickup starts unattracted
    /// at the current speed.
    /// </summary>
    void OnEnable()
    {
        attractedByPlayer = false;
        isLerping = false;
        attractionSpeed = gameManager.GetGameSpeed() + 6;
    }

    void OnDestroy()
    {
        gameManager.SpeedChanged -= SpeedChanged;
    }

    public void SpeedChanged(object sender, SpeedChangedEventArgs e)
    {
        // Only raises the speed: from 16 (game speed 10), a change to 12 leaves 16, while a change
        // to 20 gives 26.
        if (e.newSpeed > attractionSpeed)
            attractionSpeed = e.newSpeed + 6;
    }
}
