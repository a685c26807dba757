using UnityEngine;

/// <summary>
/// Drives the panda's Animator: one-off animations by state, loops by bool.
/// </summary>
public class PandaAnimationScript : MonoBehaviour {
	/// <summary>
	/// Set while the player holds an object over the panda.
	/// </summary>
	public static bool objectOn = false;

	public Animator animator;

	public enum animations {
		event_happy,
		pet_head,
		close_eyes,
		face_close_eye
	}

	/// <summary>
	/// While an object is held, only a forced animation plays.
	/// </summary>
	public void PlayAnimation(animations anim, float fade, bool force){
		if (objectOn && !force)
			return;
		animator.CrossFade (anim.ToString (), fade);
	}

	public void PlayLoop(animations anim){
		animator.SetBool (anim.ToString (), true);
	}

	public void StopLoop(animations anim){
		animator.SetBool (anim.ToString (), false);
	}

	public void ForceAnimation(animations anim, bool play){
		if (play)
			animator.Play (anim.ToString ());
	}

	public void StopRandomAnim(){
		animator.SetBool ("random", false);
	}
}
