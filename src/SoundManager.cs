/*
 * Each public Play method plays its assigned clip once at full volume at the main camera's
 * position through AudioSource.PlayClipAtPoint. No AudioSource has to sit on this object, and
 * overlapping calls each get their own sound. The instance is found by the scene object name
 * SoundManager and cached.
 */
using UnityEngine;

/// <summary>
/// Plays the raft's sound effects at the camera, one clip each.
/// </summary>
public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;

    public AudioClip pickItemClip, aimantClip, powerClip, hitClip, fallingClip, afterRampClip, reviveClip, jumpingClip;

    private SoundManager()
    { }

    private void Play(AudioClip clip)
    {
        // Camera.main must exist at the moment of the call, because its position is read here.
        AudioSource.PlayClipAtPoint(clip, Camera.main.transform.position, 1f);
    }

    public void PlayPickItemSound() { Play(pickItemClip); }
    public void PlayAimant() { Play(aimantClip); }
    public void PlayPower() { Play(powerClip); }
    public void PlayHitSound() { Play(hitClip); }
    public void PlayFallingSound() { Play(fallingClip); }
    public void PlayAfterRamp() { Play(afterRampClip); }
    public void PlayRevive() { Play(reviveClip); }
    public void PlayJumpingSound() { Play(jumpingClip); }

    public static SoundManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        }

        return instance;
    }
}
