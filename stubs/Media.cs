// Stand-in for the Unity engine: plain stand-ins that keep state for the host's screen (animator,
// particles, light, sound, renderers, GUI label), PlayerPrefs kept in a file, Resources, Debug,
// Application, Analytics, Social and Advertisement.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Keeps the state last played or faded to, the bools and the triggers set.</summary>
	public class Animator : Behaviour
	{
		internal string state = "";
		internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal HashSet<string> triggers = new HashSet<string>();

		public void Play(string stateName) => state = stateName;
		/// <summary>
		/// The state changes at once and the duration is ignored, unlike Unity, which blends into
		/// the new state over that time.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
		public void SetTrigger(string name) => triggers.Add(name);
		public void ResetTrigger(string name) => triggers.Remove(name);
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
		internal override void Cloned() { bools = new Dictionary<string, bool>(bools); triggers = new HashSet<string>(triggers); }
		public override string ToString() => $"{state} {string.Join(" ", bools.Select(b => b.Key + "=" + b.Value).Concat(triggers.Select(t => t + "!")))}".Trim();
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	/// <summary>A system that does not loop stops by itself after its duration.</summary>
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop = true;
		bool playing;
		double startTime;

		public bool isPlaying => playing && (loop || Engine.time < startTime + duration);
		public void Play()
		{
			if (isPlaying) return;
			playing = true;
			startTime = Engine.time;
		}
		public void Stop() => playing = false;
		/// <summary>
		/// Does nothing here; in Unity it removes the particles already emitted.
		/// </summary>
		public void Clear() { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Engine.Print($"sound loop: {clip?.name ?? name}"); }
		public void Stop()
		{
			if (isPlaying) Engine.Print($"sound loop stopped: {clip?.name ?? name}");
			isPlaying = false;
		}
		/// <summary>
		/// Only prints the clip's name; position and volume are ignored, where Unity plays the clip
		/// at that point and volume.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Engine.Print($"sound: {clip?.name}");
	}

	public class Texture : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public int renderQueue = 2000;
		internal readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		public Material[] sharedMaterials => materials;
		public Material sharedMaterial => materials.FirstOrDefault();
		/// <summary>
		/// Gives the first shared material itself, unlike Unity, where material hands back a copy
		/// made for this renderer; so a change made through it here reaches every renderer sharing
		/// that material.
		/// </summary>
		public Material material => sharedMaterial;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
	}

	public class Sprite : Object { }

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Keeps the last label drawn.</summary>
	public static class GUI
	{
		public static string lastLabel;
		public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
	}

	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

	/// <summary>Kept in a file (a line a key), written at the end of each frame that changed it.</summary>
	public static class PlayerPrefs
	{
		static string path;
		static bool dirty;
		internal static Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Open(string file)
		{
			path = file;
			values = File.Exists(file)
				? File.ReadAllLines(file).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
				: new Dictionary<string, string>();
		}

		internal static void Flush()
		{
			if (!dirty || path == null) return;
			dirty = false;
			File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value));
		}

		static void Set(string key, string value) { values[key] = value; dirty = true; }
		public static int GetInt(string key, int defaultValue = 0) =>
			values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static float GetFloat(string key, float defaultValue = 0f) =>
			values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	/// <summary>Finds name.png in the game's resources folder beside the program.</summary>
	public static class Resources
	{
		/// <summary>
		/// Any type other than Sprite gives null, and a sprite found holds only its name, unlike
		/// Unity, which loads the asset itself.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) =>
			systemTypeInstance == typeof(Sprite) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))
				? new Sprite { name = path } : null;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
	}

	public static class Application
	{
		public static void OpenURL(string url) => Engine.Print("open URL: " + url);
	}

	/// <summary>Prints each achievement report and hands success to the callback.</summary>
	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Engine.Print($"achievement: {achievementID} {progress}");
			callback?.Invoke(true);
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
			Engine.Print($"analytics: {customEventName} {string.Join(", ", eventData.Select(e => e.Key + "=" + e.Value))}");
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>Bare: nothing in the game calls it.</summary>
	public static class Advertisement { }
}
