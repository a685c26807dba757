/*
 * Shows or hides a rating prompt panel. RateGame logs a Rate analytics event and then opens the
 * link held in GameSettingsScript.rateLink.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class RateScript : MonoBehaviour {

	public GameObject panel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowPanel(){
		panel.SetActive (true);
	}
	public void HidePanel(){
		panel.SetActive (false);
	}
	public void RateGame(){
		
		Analytics.CustomEvent("Rate",new Dictionary<string, object>
			{
				{"Rate", 1}
			}
		);
		
		Application.OpenURL(GameSettingsScript.rateLink);
	}
}
