using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PanelManagerScript : MonoBehaviour {
	/// <summary>
	/// Static, so every instance and scene shares this one value.
	/// </summary>
	public static bool isOpen = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
