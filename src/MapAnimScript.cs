using UnityEngine;

public class MapAnimScript : MonoBehaviour {
	public Animator anim;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Replays the pop-up animation every time the object is enabled, not only the first time.
	/// </summary>
	public void OnEnable(){
		anim.Play ("mapPopUp");
	}
}
