using UnityEngine;

/// <summary>
/// A level's icon on the map.
/// </summary>
public class LevelMapIconScript : MonoBehaviour {
	public GameObject reached;

	public void ActiveLevel(){
		reached.SetActive (true);
	}
}
