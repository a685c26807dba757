/*
 * Runs the first-launch tutorial as a chain of steps: Awake starts it unless the PlayerPrefs key
 * tutorialDP is nonzero, and most public methods advance currStep only when called during their
 * own step, so calls made out of order do nothing. Between steps, Invoke delays of two to four
 * seconds bring back the pointing hand and usually enable a single entry of allButton while the
 * others stay disabled. Changes to pandaStats raise mood and lower cleanliness and sleep along the
 * way. Several milestones send an analytics event once, gated by their own PlayerPrefs flag, and
 * LateHideHand saves completion and unlocks every button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TutorialScript : MonoBehaviour {
	/// <summary>
	/// Because it is static, every instance shares one value, reachable through the class name; it
	/// is true only while the tutorial runs, and clearing it stops each method that checks it.
	/// </summary>
	public static bool isActive = false;

	public GameObject panda;

	public Animator handAnim;
	public GameObject box;
	/// <summary>
	/// ui[0] appears when the box opens; ui[2], ui[3] and ui[4] are hidden at that moment and
	/// revealed at the kitchen, clean and bedroom steps.
	/// </summary>
	public GameObject[] ui;
	public MoneyScript money;
	public PandaStatsScript pandaStats;
	public ParticleSystem particles;
	public PotionsScript potion;
	public GameObject hearthParticles;
	/// <summary>
	/// Buttons at indices 2, 3, 4, 5 and 14 are enabled one at a time, so the array needs at least
	/// fifteen entries.
	/// </summary>
	public Button[] allButton;
	public GameObject napBulle;
	public MiniGamesScript miniGames;
	public ExperienceScript experience;
	/// <summary>
	/// Starts as step.box, the enum's first value, which lets LaunchTutorial pass its check when
	/// Awake calls it.
	/// </summary>
	step currStep;
	GameObject handGo;
	SoundsScript sounds;
	/// <summary>
	/// Cleared when the box opens, because currStep stays at box for two more seconds and a second
	/// hit would otherwise run ShowPet again.
	/// </summary>
	bool canPlay = true;

	void Awake()
	{
		handGo = handAnim.gameObject;
		// Zero means the tutorial was never completed; LateHideHand writes 1 at the end, so later
		// launches take the else branch.
		if (PlayerPrefs.GetInt ("tutorialDP", 0) == 0) {
			isActive = true;
			LaunchTutorial ();
			DisableAllButton ();
		}
		else
		{
			// No step guard accepts done, so the step methods stay inert for returning players.
			currStep = step.done;
		}
		sounds = SoundsScript.GetInstance ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The box is polled only during the box step, and canPlay blocks any repeat after the
		// first successful hit.
		if (isActive && currStep == step.box && Input.GetButtonDown("Fire1") && canPlay ) {
			DownTouch ();
		}
	}


	void LaunchTutorial()
	{
		if (currStep == step.box) {
			currStep = step.box;
			// Parks the panda at x -100 until ShowPet moves it back to x 0.
			panda.transform.position = new Vector3 (-100f, 0.428f, -8.58f);
			box.SetActive (true);
			ui[0].SetActive(false);
			money.HiddenPos ();
			// The flag is set before the event is sent, so the Start event is reported once even
			// if the tutorial is later relaunched without being finished; the later steps use the
			// same pattern with their own keys.
			if(PlayerPrefs.GetInt("TutoStart", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoStart", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"Start", 1},
				});
			}
		}
	}
 
	void DownTouch()
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Casts up to 1000 units, and with mask 1 << 8 only against layer 8; a miss leaves the box
		// step unchanged.
		if (Physics.Raycast(ray, out hit, 1000,(1 << 8))) {
			ShowPet ();
			sounds.PlaySound (83, 0.5f);
			sounds.PlaySound (25, 0.5f);
		}
	}

	void ShowPet()
	{
		if (currStep == step.box && isActive) {
			canPlay = false;
			box.SetActive (false);
			particles.Play ();
			panda.transform.position = new Vector3 (0f, 0.42f, -8.58f);
			ui[0].SetActive (true);
			// These panels stay hidden until their own steps reveal them.
			ui [2].SetActive (false);
			ui [3].SetActive (false);
			ui [4].SetActive (false);
			money.NormalPos ();
			handGo.SetActive (false);
			// The pet step begins only when this fires, so PlayerPetPanda ignores taps during the
			// two-second wait.
			Invoke ("ShowLateHand", 2f);
			print ("valid show");
		}
	}

	void ShowLateHand()
	{
		if (isActive) { 
			handGo.SetActive (true);
			currStep = step.pet;
		}
	}

	/// <summary>
	/// Checks only currStep; step.pet is reached solely through ShowLateHand, which already
	/// requires isActive.
	/// </summary>
	public void PlayerPetPanda()
	{
		if (currStep == step.pet) {
			print ("valid pet");
			currStep = step.kitchen;
			pandaStats.myMood += 4000;
			hearthParticles.SetActive (true);
			handGo.SetActive (false);
			Invoke ("ShowKitchen", 2f);
			sounds.PlaySound (13, 0.3f);
			if(PlayerPrefs.GetInt("TutoTouch", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoTouch", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"Touch panda", 1},
				});
			}
		}
	}

	void ShowKitchen()
	{
		if (isActive) {
			ui[2].SetActive(true);
			handGo.SetActive(true);
			handAnim.Play ("hand_show_kitchen");
			// Only the kitchen button comes on; the others remain disabled from Awake.
			allButton [2].enabled = true;
		}
	}

	public void SwitchKitchen()
	{
		if (currStep == step.kitchen && isActive) {
			// Locks all buttons again, so no allButton entry responds during the eat step.
			DisableAllButton();
			print ("valid kitchen");
			handGo.SetActive (false);
			currStep = step.eat;
			Invoke ("ShowHowToEat", 2f);
		}
	}

	void ShowHowToEat()
	{
		if (currStep == step.eat && isActive) {
			print ("valid show eat");
			handGo.SetActive (true);
			handAnim.Play ("hand_kitchen_eat");
		}
	}
		
	public void ValidEat()
	{
		if (currStep == step.eat && isActive) {
			currStep = step.clean;
			print ("valid eat");
			handGo.SetActive (false);
			Invoke ("ShowClean", 2f);
			if(PlayerPrefs.GetInt("TutoEat", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoEat", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"Eat", 1},
				});
			}
		}
	}


	void ShowClean()
	{
		if (currStep == step.clean && isActive) {
			// Lowers cleanliness by 4000 before the clean panel and its button appear.
			pandaStats.myClean -= 4000;
			ui[3].SetActive (true);
			print ("valid switch clean");
			handGo.SetActive (true);
			// Play looks up animator states by name, so each string here must match a state
			// exactly.
			handAnim.Play ("hant_show_clean");
			allButton [3].enabled = true;
		}
	}

	public void ValidSwitchClean()
	{
		// Leaves currStep at clean, so ValidClean still advances after the hand is hidden and the
		// buttons are locked.
		if (currStep == step.clean && isActive) {
			handGo.SetActive (false);
			DisableAllButton ();
		}
	}

	public void ValidClean()
	{
		if (currStep == step.clean && isActive) {
			currStep = step.bedroom;
			ui[4].SetActive (true);
			print ("valid clean");
			// Drops sleep by 8000 ahead of the bedroom and sleep steps.
			pandaStats.mySleep -= 8000;
			Invoke ("LateShowBed", 3f);
			if(PlayerPrefs.GetInt("TutoClean", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoClean", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"Clean", 1},
				});
			}
		}
	}

	void LateShowBed()
	{
		// Requires isActive but does not check the step.
		if (isActive) {
			handGo.SetActive (true);
			handAnim.Play ("hand_show_bedroom");
			allButton [4].enabled = true;
		}
	}

	public void ValidSwitchBed()
	{
		if (currStep == step.bedroom && isActive) {
			currStep = step.sleep;
			print ("valid clean");
			handGo.SetActive (true);
			handAnim.Play ("hand_show_light");
			DisableAllButton ();
		}
	}

	public void ValidSleep()
	{
		if (currStep == step.sleep && isActive) {
			// currStep holds finish only until LateWakeUp sets showMarket four seconds later;
			// LateHideHand also tests for finish.
			currStep = step.finish;
			handGo.SetActive (false);
			Invoke ("LateWakeUp", 4f);
			if(PlayerPrefs.GetInt("TutoSleep", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoSleep", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"Sleep", 1},
				});
			}
		}
	}

	/// <summary>
	/// Has no guard, so it acts whenever the Invoke from ValidSleep fires.
	/// </summary>
	void LateWakeUp()
	{
		print ("level " + experience.GetLevel ());
		potion.WakeUpTuto ();
		// Only a level-1 player receives the 200 experience, so a player already past level 1
		// gains none here.
		if (experience.GetLevel () == 1) {
			experience.AddExperience (200f);
		}
		print ("level " + experience.GetLevel ());
		// Moves on to showMarket, the step LateShowMarket waits for.
		currStep = step.showMarket;
	}

	public void LateShowMarket()
	{
		if (currStep == step.showMarket && isActive) {
			currStep = step.panelStore;
			handGo.SetActive (true);
			handAnim.Play ("hand_tuto_show_market");
			if(PlayerPrefs.GetInt("TutoShowMarket", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoShowMarket", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"ShowMarket", 1},
				});
			}
			// Disabling every button first and then enabling index 5 leaves the market button as
			// the only active one; the reverse order would lock it as well.
			DisableAllButton ();
			allButton [5].enabled = true;
		}
	}

	public void OpenMarket()
	{
		if (currStep == step.panelStore && isActive) {
			currStep = step.market;
			handGo.SetActive (true);
			handAnim.Play ("hand_show_market_panel");
			if(PlayerPrefs.GetInt("TutoClicOpen", 0) == 0)
			{
				PlayerPrefs.SetInt("TutoClicOpen", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"OpenMarket", 1},
				});
			}
			DisableAllButton ();
			// Index 14 becomes the only enabled button during the market step.
			allButton [14].enabled = true;
		}
	}

	public void FinishTuto()
	{
		if (currStep == step.market && isActive) {
			LateShowConsole ();
		}
	}

	public void LateShowConsole()
	{
		if (isActive) {
			currStep = step.finish;
			// Clearing isActive ends every isActive check and the Update poll, while finish still
			// lets LateHideHand run.
			isActive = false;
			handGo.SetActive (true);
			handAnim.Play ("showSwitchMarket");
		}
	}
		
	public void SwitchMarket()
	{
		// Needs no step check and does nothing when the hand is already hidden.
		if (handGo.activeInHierarchy) {
			handGo.SetActive (false);
		}
	}

	public void LateHideHand()
	{
		if (currStep == step.finish) {
			handGo.SetActive (true);
			handAnim.Play ("hand_show_play");
			handAnim.SetBool ("showConsole", true);
			miniGames.ShowConsole ();
			Invoke ("HideHand", 3f);
			// Persisting 1 makes the next Awake skip the tutorial.
			PlayerPrefs.SetInt ("tutorialDP", 1);
			if(PlayerPrefs.GetInt("FinishTuto", 0) == 0)
			{
				PlayerPrefs.SetInt("FinishTuto", 1);
				UnityEngine.Analytics.Analytics.CustomEvent("Tutorial",new Dictionary<string, object>
				{
					{"Finish", 1},
				});
			}
			// Restores every button that the steps had disabled.
			AllowAllButton ();
		}
	}

	public void HideHand()
	{
		handGo.SetActive (false);
	}

	void AllowAllButton()
	{
		// Toggles each Button component's enabled flag rather than its GameObject, so the buttons
		// stay visible while they ignore clicks.
		foreach (Button but in allButton) {
			but.enabled = true;
		}
	}

	void DisableAllButton()
	{
		foreach (Button but in allButton) {
			but.enabled = false;
		}
	}

	/// <summary>
	/// The steps in use run box, pet, kitchen, eat, clean, bedroom, sleep, showMarket, panelStore,
	/// market and finish; done marks a tutorial completed on an earlier launch.
	/// </summary>
	public enum step{box, pet, kitchen, eat, bathroom, clean, bedroom, sleep, showMarket, panelStore, market, slideMarket, finish, done}
}
