/*
 * Animates a water mesh every frame, raising each vertex above its original position by a sine
 * wave, then scrolling the main texture along x or y.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour {
	public float speed_water = 0.3f;
	public float speed_wave = 1f;
	public float scale_wave = 0.1f;
	public bool x_direction = true;

	Material materialWater;
	Mesh mesh;
	Vector3[] baseHeight;

	void Awake()
	{
		mesh = this.GetComponent<MeshFilter>().mesh;
	}

	// Use this for initialization
	void Start () {
		materialWater = this.GetComponent<Renderer>().material;
	}

	void Update()
	{
		// Original vertices are captured once on the first Update, so each frame's wave starts
		// from them and the offsets never accumulate.
		if (baseHeight == null)
			baseHeight = mesh.vertices;
		
		Vector3[] vertices = new Vector3[baseHeight.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			Vector3 vertex = baseHeight[i];
			// Example: a vertex at (1,0,0) at time 0.57 with speed_wave 1 gets sin(1.57)≈1, so it
			// rises by scale_wave, 0.1.
			vertex.y += Mathf.Sin(Time.time * speed_wave + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale_wave;
			vertices[i] = vertex;
		}

		mesh.vertices = vertices;
		mesh.RecalculateNormals();

		if (x_direction)
			materialWater.SetTextureOffset ("_MainTex", new Vector2 (Time.time * speed_water, 0f));
		else
			materialWater.SetTextureOffset ("_MainTex", new Vector2 (0f, Time.time * speed_water));
	}
}
