using UnityEngine;

public class ChangeTextureJoystickScript : MonoBehaviour {

	public Texture[] textures;
	
	// Change tex every 0.33 seconds by default.
	public float changeInterval = 0.33F;
	
	public Renderer rend;
	
	void Awake(){
		
	}

	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if (textures.Length == 0)
			return;
		
		// With 0.33 s and 3 textures, at 1.0 s Floor(1.0 / 0.33) = 3 and 3 % 3 = 0, so the cycle
		// repeats every 0.99 s.
		int index = Mathf.FloorToInt(Time.time / changeInterval);
		index = index % textures.Length;
		rend.material.mainTexture = textures[index];
	}
}
