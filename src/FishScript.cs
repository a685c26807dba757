using UnityEngine;

public class FishScript : MonoBehaviour {

	public GameObject[] allFishs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	int saveIndex;

	/// <summary>
	/// Hides only the fish last chosen by SelectFish. Others stay active.
	/// </summary>
	public void OnDisable(){
		allFishs [saveIndex].SetActive (false);
	}

	public void SelectFish(int index){
		saveIndex = index;
		allFishs [index].SetActive (true);
	}
}
