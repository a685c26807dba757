/*
 * Shows the name, price, currency and lock state of the clothing item selected in
 * PandaClothScript, and handles buying it. Item data lives in parallel inspector arrays per
 * category, indexed by posItem, and Awake fills the names from LanguageScript. PlayerPrefs marks
 * an item as owned with 1 under a key such as "head_3", and stores the equipped index under the
 * category name alone. ChangePos caches pos, lastPrice and diamondPrice, which Buy, ForceBuy and
 * the day-lock panel then read. It must therefore run after each selection change, and both buy
 * methods call it again to refresh the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Analytics;

public class MarketScript : MonoBehaviour
{
	public PandaClothScript pandaCloth;
	public Text nameItem;
	public Text priceItem;
	public Text dayLock;
	public GameObject buttonBuy;
	public GameObject alreadyB;
	public GameObject locked;
	public Image priceIcon;
	public InAppScript inApp;
	public Text dayLockP;
	public Text priceDayLock;
	public GameObject panelDayLock;

	/// <summary>
	/// Each name array must be at least as long as Awake fills it: 6 heads, 7 torses, 7 pants, 7
	/// shoes and 9 skins.
	/// </summary>
	public string[] nameHeads;
	public string[] nameTorses;
	public string[] namePants;
	public string[] nameShoes;
	public string[] nameSkins;

	/// <summary>
	/// Price of each item, in gold or in diamonds depending on the matching diamond array.
	/// </summary>
	public int[] priceHeads;
	public int[] priceTorse;
	public int[] pricePants;
	public int[] priceShoes;
	public int[] priceSkins;

	public bool[] diamondHeads;
	public bool[] diamondTorses;
	public bool[] diamondPants;
	public bool[] diamondShoes;
	public bool[] diamondSkins;

	/// <summary>
	/// Minimum levelPanda needed to buy each item at its normal price.
	/// </summary>
	public int[] lockHeads;
	public int[] lockTorses;
	public int[] lockPants;
	public int[] lockShoes;
	public int[] lockSkins;

	/// <summary>
	/// pos copies posItem. lastPrice and diamondPrice describe the item ChangePos last displayed.
	/// </summary>
	private int pos;
	private GameSettingsScript settings;
	private int lastPrice;
	private int levelPanda;
	private bool diamondPrice;


	void Awake(){
		settings = GameObject.Find ("GameSettings").GetComponent<GameSettingsScript> ();
		// Marks skin 0 as owned on every load, under the same "skins_0" key ChangePos builds, so
		// the first skin always shows as owned.
		PlayerPrefs.SetInt ("skins_" + 0, 1);
		nameHeads [0] = LanguageScript.get_string (72);
		nameHeads [1] = LanguageScript.get_string (73);
		nameHeads [2] = LanguageScript.get_string (74);
		nameHeads [3] = LanguageScript.get_string (75);
		nameHeads [4] = LanguageScript.get_string (76);
		nameHeads [5] = LanguageScript.get_string (77);

		nameTorses [0] = LanguageScript.get_string (78);
		nameTorses [1] = LanguageScript.get_string (79);
		nameTorses [2] = LanguageScript.get_string (80);
		nameTorses [3] = LanguageScript.get_string (81);
		nameTorses [4] = LanguageScript.get_string (82);
		nameTorses [5] = LanguageScript.get_string (83);
		nameTorses [6] = LanguageScript.get_string (84);

		namePants [0] = LanguageScript.get_string (85);
		namePants [1] = LanguageScript.get_string (86);
		namePants [2] = LanguageScript.get_string (87);
		namePants [3] = LanguageScript.get_string (88);
		namePants [4] = LanguageScript.get_string (89);
		namePants [5] = LanguageScript.get_string (90);
		namePants [6] = LanguageScript.get_string (91);

		nameShoes [0] = LanguageScript.get_string (92);
		nameShoes [1] = LanguageScript.get_string (93);
		nameShoes [2] = LanguageScript.get_string (94);
		nameShoes [3] = LanguageScript.get_string (95);
		nameShoes [4] = LanguageScript.get_string (96);
		nameShoes [5] = LanguageScript.get_string (97);
		nameShoes [6] = LanguageScript.get_string (98);

		// Skin 0 takes string 107, while skins 1 to 8 take strings 99 to 106 in order.
		nameSkins [0] = LanguageScript.get_string (107);
		nameSkins [1] = LanguageScript.get_string (99);
		nameSkins [2] = LanguageScript.get_string (100);
		nameSkins [3] = LanguageScript.get_string (101);
		nameSkins [4] = LanguageScript.get_string (102);
		nameSkins [5] = LanguageScript.get_string (103);
		nameSkins [6] = LanguageScript.get_string (104);
		nameSkins [7] = LanguageScript.get_string (105);
		nameSkins [8] = LanguageScript.get_string (106);
	}
		
	// Use this for initialization
	void Start ()
	{
		ChangePos ();
	}

	void OnEnable(){

		// Read again on every enable, so a level gained while the panel was closed applies when it
		// reopens.
		levelPanda = ObscuredPrefs.GetInt ("levelPanda", 1);

		string eventAction = "Market";
		Dictionary<string,object> eventDetails = new Dictionary<string, object> ();
		eventDetails.Add("Open",1);
		Analytics.CustomEvent (eventAction,eventDetails);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void
		ChangePos ()
	{
		pos = pandaCloth.posItem;

		// A posItem of -1 shows the fixed string in the owned state and stores -1 as the equipped
		// index. The price, icon and cached price fields keep their previous values.
		if (pos == -1) {
			nameItem.text = LanguageScript.get_string (55);
			buttonBuy.SetActive (false);
			alreadyB.SetActive (true);
			locked.SetActive (false);
			nameItem.rectTransform.localPosition = new Vector3 (0f, -800, 0f);
			PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff,pos);
			return;
		}

		diamondPrice = CheckDiamondPrice ();

		if (diamondPrice) {
			priceIcon.sprite = Resources.Load ("ic_gems", typeof(Sprite)) as Sprite;
		} else {
			priceIcon.sprite = Resources.Load ("ic_gold", typeof(Sprite)) as Sprite;
		}

		// An owned item also becomes the equipped item for its category each time it is shown.
		if (PlayerPrefs.GetInt (string.Empty + pandaCloth.currStuff+"_"+pos, 0) == 1) {
			buttonBuy.SetActive (false);
			alreadyB.SetActive (true);
			locked.SetActive (false);
			nameItem.rectTransform.localPosition = new Vector3 (0f, -800, 0f);
			PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff,pos);

		} else if (levelPanda < CheckAvailability ()) {
			locked.SetActive (true);
			nameItem.rectTransform.localPosition = new Vector3 (0f, -760, 0f);
			dayLock.text = LanguageScript.get_string(52) + " " + CheckAvailability();
			buttonBuy.SetActive (true);
			alreadyB.SetActive (false);
		} else {
			nameItem.rectTransform.localPosition = new Vector3 (0f, -760, 0f);
			locked.SetActive (false);
			buttonBuy.SetActive (true);
			alreadyB.SetActive (false);
		}

		// Example: currStuff torse with pos 2 shows nameTorses[2] and sets lastPrice to
		// priceTorse[2]. An enum value outside these five leaves the text and lastPrice unchanged.
		if (pandaCloth.currStuff == PandaClothScript.stuff.head) {
			nameItem.text = nameHeads [pos];
			priceItem.text = LanguageScript.get_string (54) + " " + priceHeads [pos];
			lastPrice = priceHeads [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.torse) {
			nameItem.text = nameTorses [pos];
			priceItem.text = LanguageScript.get_string (54) + " " + priceTorse [pos];
			lastPrice = priceTorse [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.pants) {
			nameItem.text = namePants [pos];
			priceItem.text = LanguageScript.get_string (54) + " " + pricePants [pos];
			lastPrice = pricePants [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.shoes) {
			nameItem.text = nameShoes [pos];
			priceItem.text = LanguageScript.get_string (54) + " " + priceShoes [pos];
			lastPrice = priceShoes [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.skins) {
			nameItem.text = nameSkins [pos];
			priceItem.text = LanguageScript.get_string (54) + " " + priceSkins [pos];
			lastPrice = priceSkins [pos];
		}
	}

	/// <summary>
	/// Required level for the current item.
	/// </summary>
	public int
		CheckAvailability ()
	{
		// Returns 0 when no category matches, so the item counts as unlocked for any non-negative
		// levelPanda.
		if (pandaCloth.currStuff == PandaClothScript.stuff.head) {
			return lockHeads [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.torse) {
			return lockTorses [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.pants) {
			return lockPants [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.shoes) {
			return lockShoes [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.skins) {
			return lockSkins [pos];
		}

		return 0;
	}

	private bool
		CheckDiamondPrice (){

		// Uses the same lookup as CheckAvailability, and falls back to gold pricing when no
		// category matches.
		if (pandaCloth.currStuff == PandaClothScript.stuff.head) {
			return diamondHeads [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.torse) {
			return diamondTorses [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.pants) {
			return diamondPants [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.shoes) {
			return diamondShoes [pos];
		} else if (pandaCloth.currStuff == PandaClothScript.stuff.skins) {
			return diamondSkins [pos];
		}

		return false;
	}

	public void
		HidePanelDayLock(){
		panelDayLock.SetActive (false);
	}

	public void
		ShowPanelDayLock(){
		panelDayLock.SetActive (true);

		// Copies the lock text ChangePos already built, so the panel repeats the level
		// requirement.
		dayLockP.text = dayLock.text;
		priceDayLock.text = LanguageScript.get_string (54) + " " + CalculDiamondPrice ();
	}

	public void
		ForceBuy(){
		
		// A forced purchase is always paid in diamonds, whatever the item's own currency.
		// CalculDiamondPrice returns the same value on each call here, because nothing it reads
		// changes in between.
		if (CalculDiamondPrice () <= settings.MyDiamond) {

			// Records ownership and equips the item before the refresh at the end.
			PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff+"_"+pos, 1);
			settings.MyDiamond -= CalculDiamondPrice();

			PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff,pos);

			buttonBuy.SetActive (false);
			alreadyB.SetActive (true);

			HidePanelDayLock ();

			string eventAction = "Force buy";
			Dictionary<string,object> eventDetails = new Dictionary<string, object> ();
			eventDetails.Add("Item "+ pandaCloth.currStuff+"_"+pos,1);
			Analytics.CustomEvent (eventAction,eventDetails);


		} else {
			// With too few diamonds, the in-app purchase panel opens and nothing is stored.
			inApp.ShowPanel ();
		}
		ChangePos ();
	}

	/// <summary>
	/// Turns lastPrice into a diamond cost, truncated toward zero. A gold price of 200 gives
	/// (int)(200 * 0.15f) = 30, and a diamond price of 20 gives (int)(20 * 1.5f) = 30. A gold price
	/// of 6 gives 0.9, which becomes 0.
	/// </summary>
	private int CalculDiamondPrice(){
		if(!diamondPrice) {
			return (int)(lastPrice * 0.15f);
		} else {
			return (int)(lastPrice * 1.5f);
		}
	}
				
	public void
		Buy ()
	{
		// The level check comes first, so a locked item is never charged its normal price.
		if (levelPanda < CheckAvailability ()) {
			ShowPanelDayLock ();
		} else {
			// The currency follows diamondPrice from the last ChangePos. The test is <=, so an
			// exact balance is enough.
			if (!diamondPrice && lastPrice <= settings.MyGold) {
				PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff + "_" + pos, 1);
				settings.MyGold -= lastPrice;
				PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff, pos);                                      
				buttonBuy.SetActive (false);
				alreadyB.SetActive (true);

				string eventAction = "Market";
				Dictionary<string,object> eventDetails = new Dictionary<string, object> ();
				eventDetails.Add("Item "+ pandaCloth.currStuff+"_"+pos,1);
				Analytics.CustomEvent (eventAction,eventDetails);

			} else if(diamondPrice && lastPrice <= settings.MyDiamond){
				PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff + "_" + pos, 1);
				settings.MyDiamond -= lastPrice;
				PlayerPrefs.SetInt (string.Empty + pandaCloth.currStuff, pos);                                      
				buttonBuy.SetActive (false);
				alreadyB.SetActive (true);

				string eventAction = "Market";
				Dictionary<string,object> eventDetails = new Dictionary<string, object> ();
				eventDetails.Add("Item "+ pandaCloth.currStuff+"_"+pos,1);
				Analytics.CustomEvent (eventAction,eventDetails);

			} else {
				// Reached when the balance in the item's currency is too low.
				inApp.ShowPanel ();
			}
		}
		// Refreshes the panel so a bought item switches to the owned state.
		ChangePos ();
	}
}
