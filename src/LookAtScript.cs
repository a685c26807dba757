using UnityEngine;

/// <summary>
/// Turns a part of the panda toward target while active; reset puts it back.
/// </summary>
public class LookAtScript : MonoBehaviour {
	public Vector3 target;
	public bool active;
	public float speed = 5f;

	private Quaternion startRotation;

	void Awake(){
		startRotation = transform.localRotation;
	}

	void Update () {
		if (!active)
			return;

		Quaternion look = Quaternion.LookRotation (target - transform.position);
		transform.rotation = Quaternion.Slerp (transform.rotation, look, Time.deltaTime * speed);
	}

	public void reset(){
		active = false;
		transform.localRotation = startRotation;
	}
}
