using UnityEngine;

/// <summary>
/// The shop panel for gold and gems, opened when the player has too little of either.
/// </summary>
public class InAppScript : MonoBehaviour {
	public GameObject panel;

	public void ShowPanel(){
		panel.SetActive (true);
	}

	public void HidePanel(){
		panel.SetActive (false);
	}
}
