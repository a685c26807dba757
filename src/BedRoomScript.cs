/*
 * Toggles the bedroom between a lit state and a dark sleeping state when the player taps the
 * lantern or the bed. Each toggle flips lightScene, swaps the two goLight objects, sets the light
 * intensity to 0 or 0.6, starts or stops the bed particles, bed animation and a looping sound, and
 * calls pandaSleep.ActiveSleep or StopSleep. Disabling the component always restores the lit
 * objects, so OnEnable must rebuild the dark state from the static PandaSleepScript.sleep flag.
 */
using UnityEngine;

public class BedRoomScript : MonoBehaviour {

	public Animator lightAnimator, bedAnimator;
	public bool lightScene = true;
	public Light myLight;
	public GameObject[] goLight;

	public ParticleSystem sleepBedParticles, sleepCameraParticles;
	public PandaSleepScript pandaSleep;

	public TutorialScript tutorial;

	private SoundsScript sounds;
	

	void Awake(){
		sounds = SoundsScript.GetInstance ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Taps are ignored while SwitchRoomScript.panelOpen is set.
		if (SwitchRoomScript.panelOpen) 
			return;
		
		if(Input.GetButtonDown("Fire1") && SwitchRoomScript.panelOpen == false){
			current_touch();
		}
	}

	void OnEnable(){
		lightAnimator.SetBool ("light", true);
		sleepCameraParticles.Stop ();
		// OnDisable always put back the lit objects and intensity, so a sleep that is still
		// running must be reapplied here on return.
		if (PandaSleepScript.sleep) {
			lightScene = false;
			myLight.intensity = 0;
			goLight [0].SetActive (false);
			goLight [1].SetActive (true);
			lightAnimator.SetBool ("light", false);
			PandaSleepScript.sleep = true;
			sleepBedParticles.Play ();
			bedAnimator.SetBool ("sleep", true);
		}
	}

	void OnDisable(){

		goLight [0].SetActive (true);
		goLight [1].SetActive (false);
		if (myLight)
			myLight.intensity = 0.6f;
		// Camera particles play on leaving the room only while sleep is still on; OnEnable stops
		// them again on return.
		if (PandaSleepScript.sleep && sleepCameraParticles)
			sleepCameraParticles.Play ();
		sounds.StopLong (0);
	}
	

	void current_touch(){
		RaycastHit hit;
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// The mask 1 << 10 limits the 200-unit cast to colliders on layer 10.
		if (Physics.Raycast(ray, out hit, 200, 1 << 10))
		{
			string name = hit.transform.name;
			
			print(name);
			
			if(name == "Lantern_on" || name =="Lantern_off" || name == "bed")
			{
				sounds.PlaySound(1, 1f);
				sounds.PlaySound(15, 1f);
				// When lightScene is true the room is lit, so the tap darkens it and starts sleep;
				// the else branch reverses each of those steps.
				if(lightScene)
				{


					myLight.intensity = 0;
					goLight[0].SetActive(false);
					goLight[1].SetActive(true);
					lightAnimator.SetBool("light",false);
					sleepBedParticles.Play();
					pandaSleep.ActiveSleep();
					bedAnimator.SetBool("sleep",true);
					sounds.PlayLong(0);
				}
				else
				{


					goLight[0].SetActive(true);
					goLight[1].SetActive(false);
					myLight.intensity = 0.6f;
					sleepBedParticles.Stop();
					pandaSleep.StopSleep();
					bedAnimator.SetBool("sleep",false);
					sounds.StopLong(0);
				}

				//Tutorial
				if(TutorialScript.isActive)
					tutorial.ValidSleep();

				// The flag is flipped only after both branches and the tutorial check, so the next
				// tap takes the other branch.
				lightScene = !lightScene;
			}
		}
		
	}
}
