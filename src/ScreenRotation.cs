/*
 * Applies the allowed auto-rotation directions chosen in the inspector, sets the starting
 * orientation, and then switches to automatic rotation.
 */
using UnityEngine;

public class ScreenRotation : MonoBehaviour
{
	public bool ToPortrait;
	public bool ToPortraitUpsideDown;
	public bool ToLandscapeLeft;
	public bool ToLandscapeRight;
	public ScreenOrientation startOrientation;

	void Awake()
	{
		Screen.autorotateToLandscapeLeft = ToLandscapeLeft;
		Screen.autorotateToLandscapeRight = ToLandscapeRight;
		Screen.autorotateToPortrait = ToPortrait;
		Screen.autorotateToPortraitUpsideDown = ToPortraitUpsideDown;
		Screen.orientation = startOrientation;

		// After the starting orientation is applied, AutoRotation lets the device turn among only
		// the enabled directions.
		Screen.orientation = ScreenOrientation.AutoRotation;
	}
}
