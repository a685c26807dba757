using UnityEngine;

public class ButtonMarketAnimationScript : MonoBehaviour {

	public Animator anim;
	public float wait = 0.1f;
	/// <summary>
	/// Shows the button after 'wait' seconds. OnDisable cancels a pending show so it cannot play
	/// after hiding.
	/// </summary>
	void OnEnable(){
		Invoke ("LateShow", wait);
	} 
	public void LateShow () {
		anim.Play ("button_market_new");
	}
	void OnDisable(){
		CancelInvoke ("LateShow");
		anim.Play ("button_market_hidden");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
