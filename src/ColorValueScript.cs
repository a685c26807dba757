/*
 * Recolors a slider's fill image from fillColor according to the slider's value, with three
 * banding schemes. Each method reads indices 0 to 3, so fillColor needs at least four entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorValueScript : MonoBehaviour {
	public Slider Slider;
	public Image fillImage;
	public Color[] fillColor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}		

	public void ChangeColor(){
		float _val = Slider.value;
		
		// Higher values pick lower indices: 0.8 gives index 0, 0.6 gives 1, 0.3 gives 2, and 0.25
		// or less gives 3.
		if (_val > 3f / 4f) {
			fillImage.color = fillColor[0];
		} else if (_val > 2f / 4f) {
			fillImage.color = fillColor[1];
		} else if (_val > 1f / 4f) {
			fillImage.color = fillColor[2];
		} else {
			fillImage.color = fillColor[3];
		}
	}

	public void ChangeColorFishRob(){
		float _val = Slider.value;
		
		// Indices 2 and 3 swap places compared with ChangeColor: 0.5 gives index 3, and 0.45 or
		// less gives index 2.
		if (_val > 4f / 5f) {
			fillImage.color = fillColor[0];
		} else if (_val > 0.7f) {
			fillImage.color = fillColor[1];
		} else if (_val > 0.45f) {
			fillImage.color = fillColor[3];
		} else {
			fillImage.color = fillColor[2];
		}
	}

	public void ChangeColorLifeFish(){
		float _val = Slider.value;
		
		// The order runs the other way: above 0.8 uses index 3, and 0.3 or less uses index 0.
		if (_val > 4f / 5f) {
			fillImage.color = fillColor[3];
		} else if (_val > 3f / 5f) {
			fillImage.color = fillColor[2];
		} else if (_val > 0.3f) {
			fillImage.color = fillColor[1];
		} else {
			fillImage.color = fillColor[0];
		}
	}
}
