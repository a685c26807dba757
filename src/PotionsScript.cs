using UnityEngine;

public class PotionsScript : MonoBehaviour {
	public PandaSleepScript pandaSleep;
	public ParticleSystem particles;

	/// <summary>
	/// The tutorial's potion wakes the panda.
	/// </summary>
	public void WakeUpTuto(){
		particles.Play ();
		pandaSleep.WakeUp ();
	}
}
