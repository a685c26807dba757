/*
 * Carries the new game speed to each SpeedChanged subscriber.
 */
using UnityEngine;

public class SpeedChangedEventArgs : System.EventArgs
{
    public float newSpeed;

    public SpeedChangedEventArgs(float newSpeed)
    {
        this.newSpeed = newSpeed;
    }
}
