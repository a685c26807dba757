/*
 * Creates scene objects in code and returns them for chaining. Make and Ui build a named object,
 * parent it and set it active last. The extension helpers attach one component each, set a few of
 * its values and hand back the object or component for further wiring.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small helpers that place objects as the engine's editor would.
/// </summary>
static class Build
{
	public static GameObject Make(string name, Transform parent = null, Vector3 position = default, int layer = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject(name) { tag = tag, layer = layer };
		// SetParent comes before localPosition, so the position given is relative to the new
		// parent, or to the world when parent is null.
		g.transform.SetParent(parent);
		g.transform.localPosition = position;
		g.SetActive(active);
		return g;
	}

	public static GameObject Ui(string name, Transform parent, bool active = true)
	{
		var g = new GameObject(name, typeof(RectTransform));
		g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	public static T Add<T>(this GameObject g) where T : Component => g.AddComponent<T>();

	/// <summary>
	/// Returns the object rather than the collider, so a call can go straight on with Add or
	/// another helper.
	/// </summary>
	public static GameObject Box(this GameObject g, float x, float y, float z, bool trigger = false)
	{
		var box = g.Add<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return g;
	}

	public static Text Label(string name, Transform parent, string text = "", bool active = true)
	{
		var t = Ui(name, parent, active).Add<Text>();
		t.text = text;
		return t;
	}

	public static Button Button(string name, Transform parent, UnityAction onClick, bool active = true)
	{
		var b = Ui(name, parent, active).Add<Button>();
		b.onClick.AddListener(onClick);
		return b;
	}

	public static ParticleSystem Particles(string name, Transform parent, bool loop = true, float duration = 1f)
	{
		var p = Make(name, parent).Add<ParticleSystem>();
		p.loop = loop;
		p.duration = duration;
		return p;
	}

	public static Animator Animator(string name, Transform parent, bool active = true) => Make(name, parent, active: active).Add<Animator>();

	public static AudioClip Clip(string name) => new AudioClip { name = name };
}
