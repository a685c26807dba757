/*
 * Opens the mini-games panel when a tap both starts and ends on the object named Level_Joystick
 * while in room0. It also plays a console hint animation until the panel is first opened.
 * validTouch carries the press result through to the release. PanelManagerScript.isOpen, set on
 * opening, stops further taps until HideMiniGames clears it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class MiniGamesScript : MonoBehaviour
{
		public GameObject panel;
		public MoneyScript money;
		public SwitchRoomScript switchRoom;
		public TutorialScript tutorial;
		public Animator animaConsole;
		public GameObject doubleGold;

		private bool validTouch;

		// Use this for initialization
		void Start ()
		{
				// The hint plays only once tutorialDP is nonzero and the panel has never been
				// opened.
				if (PlayerPrefs.GetInt ("firstTimeConsole", 0) == 0 && PlayerPrefs.GetInt("tutorialDP",0) != 0) {
						animaConsole.Play ("consoleAnim");
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (PanelManagerScript.isOpen) {
						return;
				}

				if (SwitchRoomScript.currRooms == SwitchRoomScript.rooms.room0) {

						if (Input.GetButtonDown ("Fire1") && SwitchRoomScript.panelOpen == false) {
								StartTouch ();
						}	
						if (Input.GetButtonUp ("Fire1") && SwitchRoomScript.panelOpen == false && validTouch) {
								DownTouch ();
								validTouch = false;
						}
				}
		}

		public void
				ShowConsole ()
		{
				animaConsole.Play ("consoleAnim");
		}

		public void
				ShowMiniGames ()
		{
				if(TutorialScript.isActive){
						return;
				}

				if (ObscuredPrefs.GetInt ("double_gold", 0) == 1) {
						doubleGold.SetActive (false);
				}

				PanelManagerScript.isOpen = true;
				panel.SetActive (true);
				money.HiddenPos ();
				tutorial.HideHand ();
				// Recording firstTimeConsole stops Start from playing the hint on later loads.
				if (PlayerPrefs.GetInt ("firstTimeConsole", 0) == 0) {
						PlayerPrefs.SetInt ("firstTimeConsole", 1);
						animaConsole.Play ("idleConsole");	
				}
		}

		public void
				HideMiniGames ()
		{
				panel.SetActive (false);
				money.NormalPos ();
				PanelManagerScript.isOpen = false;
		}

		public void StartTouch(){
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				// Both raycasts use only layer 10 within 1000 units, and the object name alone
				// decides whether the tap counts.
				if (Physics.Raycast (ray, out hit, 1000.0f, 1 << 10)) {
						if(hit.transform.name == "Level_Joystick"){
								validTouch = true;
						}
				}
		}

		public void DownTouch(){
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

				if (Physics.Raycast (ray, out hit, 1000.0f, 1 << 10)) {
						if(hit.transform.name == "Level_Joystick"){
								ShowMiniGames ();
						}
				}
		}

}
