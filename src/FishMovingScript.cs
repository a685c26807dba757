/*
 * Moves a fish between checkpoint transforms while active is set. It lerps from start to end, then
 * on arrival picks a different random checkpoint and sets its speed from the distance. OnEnable
 * restarts the path from the current position toward the last checkpoint.
 */
using UnityEngine;

public class FishMovingScript : MonoBehaviour {

	public float speed = 1;
	public Transform[] chechkPoints;
	public bool active;
	private float animationTime;
	public Vector3 start;
	private Vector3 end;
	Vector3 test;

	// Use this for initialization
	void Start () {
	
	}

	public void OnEnable(){
		start = transform.position;
		end = chechkPoints [chechkPoints.Length - 1].position;
	}
	
	// Update is called once per frame
	void Update () {
		if (!active)
			return;

		animationTime += Time.deltaTime * speed;

		transform.position = Vector3.Lerp (start, end, animationTime);
			if (Vector3.Magnitude (transform.position - end) == 0) {
				transform.position = end;
				start = end;
				end = newCheckPoint ();
				animationTime = 0;
				// Speed is distance / 8, and a hop takes 1 / speed seconds: a 4-unit hop gets 0.5
				// and takes 2 seconds, while hops under 2.4 units get 0.4.
				speed = Vector3.Magnitude (start - end)/8;
				if (speed < 0.3f){
					speed = 0.4f;
				}
			}
	}

	Vector3 newCheckPoint(){
		int index = Random.Range (0, chechkPoints.Length);
		// The pick is rerolled until it differs from the point just reached, so at least two
		// checkpoints at different positions are needed.
		while (end == chechkPoints [index].position) {
			index = Random.Range (0, chechkPoints.Length);
		}
		return chechkPoints [index].position;
	}
}
