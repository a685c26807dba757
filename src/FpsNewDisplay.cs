/*
 * Writes the smoothed frame time and frame rate to the Text on this object each frame, using the
 * same tenth-step moving average.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsNewDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	Text txt;

	void Awake(){txt = GetComponent<Text>();}


	void Update()
	{
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		txt.text = text;
	}

}
