/*
 * Tracks the panda's experience and level, stores both through ObscuredPrefs, and runs the
 * level-up sequence on a scrolling map. AddExperience fills the slider and, once the threshold is
 * passed, calls LevelUp, clears experience and starts lateLevelUp. That coroutine opens the map
 * after two seconds and sets levelUp a second later, so Update moves the marker from the old level
 * icon to the new one. Update then activates the new icon and schedules ShowPanelRewards, whose
 * gold HidePanelRewards adds to the settings. The static recentLevel flag lets Start place the
 * marker one level back when the scene loads in the middle of a level-up.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class ExperienceScript : MonoBehaviour {
	public Text textLevel;
	public Slider sliderExperience;
	public RectTransform[] all_levels;
	public RectTransform pandaPos;
	public PandaSleepScript pandasleep;
	public GameObject map;
	public Animator levelUpText;
	public ParticleSystem particlesLevelUp,particles_gold,particles_diamond;
	private int currLevel;
	public PandaAnimationScript pandaAnimation;
	public static bool recentLevel = false;
	private Vector3 destination;
	private bool levelUp;
	public bool isLeveling;
	private Vector3 firstPosition;
	private float animationTime;

	public Text textLevelUp;
	public RectTransform contentScrollView;
	public int[] posContentScroll;

	public GameObject panelRewardLevel;
	public Text re_level;
	public Image cadeau_icon;
	public Text re_golds,re_diamants;
	public Transform[] parents;
	public SizePandaScript sizePanda;
	public RateScript rateScript;

	private GameSettingsScript settings;
	public float currExp;
	private int tmpGold,tmpDiamond;
	public GameObject[] notifs;
	private SoundsScript sounds;

	void Awake(){
		currExp = ObscuredPrefs.GetInt ("currExp", 0);
		currLevel = ObscuredPrefs.GetInt ("levelPanda", 1);
		textLevel.text = string.Empty + currLevel;
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();

		sounds = SoundsScript.GetInstance ();
	}

	// Use this for initialization
	void Start () {
		// recentLevel stays true from AddExperience until Update finishes the move, so a reload in
		// between shows the marker on the previous level.
		if(!recentLevel)
			pandaPos.localPosition = all_levels[currLevel-1].localPosition+new Vector3(0,79,0);
		else{
			// This guards level 1, where currLevel - 2 would be -1, and skips an empty slot.
			if( currLevel - 2 >= 0 && all_levels[currLevel - 2])
				pandaPos.localPosition = all_levels[currLevel-2].localPosition+new Vector3(0,79,0);
		}

		// Adding zero refreshes the slider, or completes a level-up if the saved experience
		// already passes the threshold.
		AddExperience (0);
		// The notification state is kept in PlayerPrefs so it survives restarts until HideNotif
		// clears it.
		if (PlayerPrefs.GetInt ("NotifLevel", 0) == 1) {
			ActiveNotif ();
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(levelUp){
			animationTime += Time.deltaTime;

			// animationTime grows in seconds, so the marker covers the path in about one second.
			pandaPos.localPosition = Vector3.Lerp (firstPosition, destination, animationTime);
				
			// Once the marker is within 2 units it snaps to the target and the move ends.
			if(Vector3.Magnitude(pandaPos.localPosition-destination)<2){
				pandaPos.localPosition = destination;
				levelUp = false;
				// Levels start at 1, so the icon for currLevel is at index currLevel - 1.
				all_levels[currLevel-1].GetComponent<LevelMapIconScript>().ActiveLevel();
				recentLevel = false;
				Invoke("ShowPanelRewards",0.3f);

				ActiveNotif();
			}
		}
	}

	public void  HideNotif(){
		notifs [0].SetActive (false);
		notifs [1].SetActive (false);
		PlayerPrefs.SetInt("NotifLevel",0);
	}

	public void ActiveNotif(){
		notifs [0].SetActive (true);
		notifs [1].SetActive (true);
		PlayerPrefs.SetInt ("NotifLevel", 1);
	}

	public void AddExperience(float exp){
		if(exp<0)
			return ;
		
		currExp += exp;

		// Saving casts to int, so any fraction of experience is lost on reload.
		ObscuredPrefs.SetInt ("currExp", (int)currExp);
		
		// A level needs more than 25 + 25 × level experience: above 50 at level 1, above 275 at
		// level 10. Levelling stops once currLevel reaches 42.
		if(currExp>25+25*currLevel && currLevel < 42){
			if(PandaSleepScript.sleep){
				pandasleep.WakeUp();
			}
			recentLevel = true;
			LevelUp();
			// Experience restarts at zero, and any amount past the threshold does not carry into
			// the next level.
			currExp = 0;
			ObscuredPrefs.SetInt ("currExp", 0);
			sliderExperience.value = 0;
			// LevelUp has already raised currLevel, so index currLevel - 2 is the old icon and
			// currLevel - 1 the new one; both positions are offset 79 upward in local y.
			pandaPos.localPosition = all_levels[currLevel-2].localPosition+new Vector3(0,79,0);
			firstPosition = pandaPos.localPosition;
			destination = all_levels[currLevel-1].localPosition+new Vector3(0,79,0);
			pandaAnimation.PlayAnimation(PandaAnimationScript.animations.event_happy,0.03f,true);
			StartCoroutine("lateLevelUp");
			animationTime = 0;
			particlesLevelUp.Play();
			textLevelUp.text = "Level "+currLevel;
			DefinePosMap();
			if(currLevel == 3 || currLevel == 7 || currLevel == 14 || currLevel == 30 ){
				sizePanda.IncreaseSize();
			}
		}else{
			// Below the threshold the slider shows the fraction, for example 30 experience at
			// level 1 gives 30 / 50 = 0.6; the clamp matters at level 42, where experience keeps
			// growing.
			float value = currExp/((25f+25f*currLevel));
			if(value>1)
				value = 1;
			
			sliderExperience.value = value;
		}
	}

	public void LevelUp(){
		currLevel++;
		ObscuredPrefs.SetInt ("levelPanda", currLevel);
		textLevel.text = string.Empty+currLevel;

		Analytics.CustomEvent("Level",new Dictionary<string, object>
			{
				{"level "+currLevel, currLevel}
			}
		);

		sounds.PlaySound (81, 0.1f);

		// Achievements are reported only at levels 10, 20, 30 and 40.
		if (currLevel == 10) {
			GooglePlayServiceScript.valid_achievement(GooglePlayServiceScript.achievements.level_10);
		} else if (currLevel == 20) {
			GooglePlayServiceScript.valid_achievement(GooglePlayServiceScript.achievements.level_20);
		} else if (currLevel == 30) {
			GooglePlayServiceScript.valid_achievement(GooglePlayServiceScript.achievements.level_30);
		} else if (currLevel == 40) {
			GooglePlayServiceScript.valid_achievement(GooglePlayServiceScript.achievements.level_40);
		}
	}

	public int GetLevel(){
		return currLevel;
	}

	/// <summary>
	/// Each later check overrides the earlier ones, so the highest threshold reached wins: level 20
	/// scrolls to y 0, and level 36 or above to -5760, in steps of 1920.
	/// </summary>
	public void DefinePosMap(){
		if(currLevel>=1)
			contentScrollView.localPosition = new Vector3 (0, 5760, 0);
		if(currLevel>=7)
			contentScrollView.localPosition = new Vector3 (0, 3840, 0);
		if(currLevel>=13)
			contentScrollView.localPosition = new Vector3 (0, 1920, 0);
		if(currLevel>=19)
			contentScrollView.localPosition = new Vector3 (0, 0, 0);
		if(currLevel>=25)
			contentScrollView.localPosition = new Vector3 (0, -1920, 0);
		if(currLevel>=31)
			contentScrollView.localPosition = new Vector3 (0, -3840, 0);
		if(currLevel>=36)
			contentScrollView.localPosition = new Vector3 (0, -5760, 0);
	}


	/// <summary>
	/// isLeveling stays true until CanCloseMap is called.
	/// </summary>
	private IEnumerator lateLevelUp(){
		isLeveling = true;
		yield return new WaitForSeconds (2);
		map.SetActive (true);
		yield return new WaitForSeconds (1);
		levelUp = true;
	}

	/// <summary>
	/// Gold chosen in ShowPanelRewards is added to the settings only here, when the panel closes.
	/// </summary>
	public void HidePanelRewards(){
		panelRewardLevel.SetActive (false);
		map.SetActive (false);
		particles_gold.Play ();
		settings.MyGold += tmpGold;
		// LevelUp has already saved the new level, so the rating panel appears when the level-4
		// reward closes.
		if(ObscuredPrefs.GetInt("levelPanda",0) == 4) {
			rateScript.ShowPanel();
		}
	}

	public void CanCloseMap(){
		isLeveling = false;
	}
	
	public void ShowPanelRewards(){
		panelRewardLevel.SetActive (true);
		cadeau_icon.sprite = Resources.Load ("ic_gift_1", typeof(Sprite)) as Sprite;
		re_level.text = currLevel + string.Empty;
		// Levels below 17 give 50 gold, levels 17 to 29 give 70, and level 30 or above gives 100;
		// each is doubled when double_gold is 1.
		if (currLevel < 17) {
			cadeau_icon.sprite = Resources.Load ("ic_gift_1", typeof(Sprite)) as Sprite;
			tmpGold = 50;
			if (ObscuredPrefs.GetInt("double_gold",0) == 1) {
				tmpGold = 100;
			}
		} else if (currLevel < 30) {
			cadeau_icon.sprite = Resources.Load ("ic_gift_2", typeof(Sprite)) as Sprite;
			tmpGold = 70;
			if (ObscuredPrefs.GetInt("double_gold",0) == 1) {
				tmpGold = 140;
			}
		} else {
			cadeau_icon.sprite = Resources.Load ("ic_gift_3", typeof(Sprite)) as Sprite;
			tmpGold = 100;
			if (ObscuredPrefs.GetInt("double_gold",0) == 1) {
				tmpGold = 200;
			}
		}
		re_golds.text = "x"+tmpGold+" "+LanguageScript.get_string(1);
	}
}
