using UnityEngine;

/// <summary>
/// Puts the panda to sleep and wakes it; while it sleeps its rest rises.
/// </summary>
public class PandaSleepScript : MonoBehaviour {
	public static bool sleep = false;

	public PandaStatsScript pandaStats;
	public PandaAnimationScript pandaAnimation;
	// Rest gained per second of sleep.
	public float sleepSpeed = 100f;

	void Update () {
		if (sleep)
			pandaStats.mySleep += sleepSpeed * Time.deltaTime;
	}

	public void ActiveSleep(){
		sleep = true;
		pandaAnimation.PlayLoop (PandaAnimationScript.animations.close_eyes);
	}

	public void StopSleep(){
		sleep = false;
		pandaAnimation.StopLoop (PandaAnimationScript.animations.close_eyes);
	}

	/// <summary>
	/// Wakes the panda from outside the bedroom: a level up, growing or the potion.
	/// </summary>
	public void WakeUp(){
		StopSleep ();
		pandaAnimation.PlayAnimation (PandaAnimationScript.animations.event_happy, 0.03f, true);
	}
}
