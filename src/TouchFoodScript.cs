using UnityEngine;

/// <summary>
/// Kitchen: the shown food is dragged along the table to the panda's mouth, where EatFoodScript
/// has it eaten.
/// </summary>
public class TouchFoodScript : MonoBehaviour {
	public ShowFoodScript showFood;
	public TutorialScript tutorial;

	private Transform currTransform;
	private Vector3 savPos;
	private bool objectOn;

	void OnEnable(){
		showFood.NewFood ();
	}

	void Update () {
		if (Input.GetButton ("Fire1")) {
			Curr_touch ();
		}

		if (Input.GetButtonUp ("Fire1") && objectOn) {
			ResetFood ();
		}
	}

	/// <summary>
	/// The food is on layer 12 and follows the touch over the drag surface, layer 11.
	/// </summary>
	void Curr_touch(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (!objectOn && showFood.currFood != ShowFoodScript.foods.none && Physics.Raycast (ray, out hit, 200, 1 << 12)) {
			objectOn = true;
			currTransform = hit.transform;
			savPos = currTransform.position;
		}

		if (objectOn && Physics.Raycast (ray, out hit, 200, 1 << 11)) {
			currTransform.position = hit.point + new Vector3 (0, 0.04f, 0);
		}
	}

	void ResetFood(){
		objectOn = false;
		currTransform.position = savPos;
	}

	public void EatCurrFood(){
		if (showFood.currFood == ShowFoodScript.foods.none)
			return;

		if (objectOn)
			ResetFood ();
		showFood.HideFoods ();

		if (TutorialScript.isActive)
			tutorial.ValidEat ();
	}
}
