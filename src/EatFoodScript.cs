using UnityEngine;

public class EatFoodScript : MonoBehaviour {
	public TouchFoodScript touchFood;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider entering this trigger makes touchFood eat its current food.
	/// </summary>
	void OnTriggerEnter(Collider other){
		touchFood.EatCurrFood ();
	}
}
