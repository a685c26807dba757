using UnityEngine;
using UnityEngine.UI;

public class TiredScript : MonoBehaviour {
	public GameObject panel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Keeps PanelManagerScript.isOpen matching this panel's visibility, both on show and on hide.
	/// </summary>
	public void ShowPanel()
	{
		PanelManagerScript.isOpen = true;
		panel.SetActive (true);
	}

	public void HidePanel()
	{
		PanelManagerScript.isOpen = false;
		panel.SetActive (false);
	}
}
