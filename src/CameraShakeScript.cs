/*
 * Shakes myCamera by moving it to a random point within shakeAmount of its local origin each frame
 * while the static shake timer is positive. When the timer runs out, the camera returns to
 * defaultPos, which ShakeMe copies from this object's local position. Because shake is static,
 * every instance shares one timer.
 */
using UnityEngine;

public class CameraShakeScript : MonoBehaviour {

	public Camera myCamera;
	public static float shake;
	public float shake_copy;
	private Vector3 defaultPos;
	public float shakeAmount = 0.7f;
	public static float decreaseFactor = 5.0f;

	void Awake(){
		
	}

	// Use this for initialization
	void Start () {
	}

	public void ShakeMe(){
		defaultPos = transform.localPosition;
		Invoke("LateShake",0.01f);
	}

	void LateShake(){
		shake = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		shake_copy = shake;
		if (shake > 0){
			myCamera.transform.localPosition = Random.insideUnitSphere * shakeAmount;
			// Starting at 0.5 and draining at 5 per second, a shake lasts about 0.1 seconds.
			shake -= Time.deltaTime * decreaseFactor;
		}else{
			myCamera.transform.localPosition = defaultPos;
			shake = 0f;
		}
	}
}
