/*
 * Drives the game from text lines. Start resets Engine with a preferences file, registers both
 * scene builders and loads one scene. Main then passes each input line to Command, which turns it
 * into Engine presses, moves, clicks or timed runs followed by frames. Around every command,
 * Snapshot flattens the state into keyed strings, and Report prints only the keys whose text
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part. It registers the scenes, starts one, reads a user's commands
/// from standard input and prints what changed on screen after each.
/// </summary>
public static class Program
{
	public static void Register()
	{
		Engine.AddScene("Home", HomeScene.Build);
		Engine.AddScene("Raft", RaftScene.Build);
	}

	/// <summary>Resets the stand-in, keeps the preferences in prefsFile and loads the scene named.</summary>
	public static void Start(string scene, string prefsFile)
	{
		Engine.Reset(prefsFile);
		Register();
		Engine.LoadScene(scene);
	}

	public static int Main(string[] args)
	{
		// Float output in Show and any parsing done without an explicit culture then use a dot, so
		// the report text does not depend on the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string scene = args.Length > 0 ? args[0] : "Home";
		// Preferences go to the file named by PLAYERPREFS, or else to playerprefs.txt beside the
		// program.
		Start(scene, System.Environment.GetEnvironmentVariable("PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
		var before = Snapshot();
		Engine.Frame();
		Console.WriteLine($"scene {scene} started");
		Report(before);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			before = Snapshot();
			Console.WriteLine("> " + line);
			string error = Command(words);
			if (error != null) Console.WriteLine(error);
			Report(before);
		}
		return 0;
	}

	/// <summary>
	/// A name resolves to one object only: GameObject.Find's result if it finds one, otherwise the
	/// first scene object with exactly that name.
	/// </summary>
	static GameObject Named(string name) =>
		GameObject.Find(name) ?? Engine.SceneObjects.FirstOrDefault(g => g.name == name);

	static Vector3 ScreenPoint(GameObject g)
	{
		var box = g.GetComponent<BoxCollider>();
		return Camera.main.WorldToScreenPoint(g.transform.position + (box == null ? Vector3.zero : box.center));
	}

	/// <summary>Runs one command; returns what went wrong, or null.</summary>
	public static string Command(string[] words)
	{
		// Number parses one word with a dot decimal. A missing or non-numeric word throws, and
		// Command does not catch it.
		float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
		GameObject target = words.Length > 1 ? Named(words[1]) : null;
		switch (words[0])
		{
			case "wait": Engine.Run(Number(1)); return null;
			case "key": Engine.Key(Enum.Parse<KeyCode>(words[1])); Engine.Frame(); return null;
			case "touch":
				// Presses at the given x, halfway up the screen, holds while Engine.Run advances
				// the given seconds, then releases.
				Engine.Press(Number(1), Screen.height / 2f, true);
				Engine.Run(Number(2));
				Engine.Release();
				Engine.Frame();
				return null;
		}
		if (target == null) return $"no {(words.Length > 1 ? words[1] : "object")} here";
		switch (words[0])
		{
			case "tap":
			case "drag":
				if (!target.activeInHierarchy) return $"{target.name} is hidden";
				var from = ScreenPoint(target);
				Engine.Press(from.x, from.y);
				Engine.Frame();
				if (words[0] == "drag")
				{
					var onto = words.Length > 2 ? Named(words[2]) : null;
					if (onto == null) return "drag OBJECT ONTO";
					var to = ScreenPoint(onto);
					for (int i = 1; i <= 60; i++)
					{
						// The pointer moves over 60 frames. t reaches 1 at frame 30 and stays
						// there, so the last 30 frames hold still on the target; at frame 15 it is
						// halfway.
						float t = Math.Min(1f, i / 30f);
						Engine.Move(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
						Engine.Frame();
					}
				}
				Engine.Release();
				Engine.Frame();
				return null;
			case "click":
				var button = target.GetComponent<Button>();
				if (button == null) return $"{target.name} is not a button";
				if (!Engine.Click(button)) return $"{target.name} is hidden or disabled";
				Engine.Frame();
				return null;
			case "set":
				if (target.GetComponent<Dropdown>() is Dropdown dropdown) dropdown.value = int.Parse(words[2]);
				else if (target.GetComponent<InputField>() is InputField field) field.text = words.Length > 2 ? words[2] : "";
				else return $"{target.name} takes no value";
				Engine.Frame();
				return null;
		}
		// Reached by any unknown command whose second word names an object. With no such object,
		// the "no ... here" message comes first.
		return "commands: tap OBJECT, drag OBJECT ONTO, touch X SECONDS, click BUTTON, set OBJECT VALUE, key KEY, wait SECONDS, quit";
	}

	static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

	/// <summary>
	/// Floats show at most two decimals, so 1.256 prints as 1.26 and 2 as 2. Arrays are shown
	/// element by element, and a Unity object prints its name, or null once it compares equal to
	/// null.
	/// </summary>
	static string Show(object value) => value switch
	{
		null => "null",
		float f => f.ToString("0.##"),
		Array a => "[" + string.Join(", ", a.Cast<object>().Select(Show)) + "]",
		UnityEngine.Object o => o == null ? "null" : o.name,
		_ => value.ToString(),
	};

	/// <summary>What a user sees and what the game keeps: objects shown, texts, sliders, sprites,
	/// animators, particles, lights, positions, the scripts' public fields and statics, the saved
	/// preferences, and the last label drawn.</summary>
	public static Dictionary<string, string> Snapshot()
	{
		var seen = new Dictionary<string, string>();
		// Put never overwrites: a second value under the same key becomes key#2 and a third key#3.
		// Snapshots therefore line up only when objects and components come in the same order each
		// time.
		void Put(string key, object value) { string k = key; for (int n = 2; seen.ContainsKey(k); n++) k = key + "#" + n; seen[k] = Show(value); }
		var gameTypes = typeof(TutorialScript).Assembly;
		foreach (var g in Engine.SceneObjects)
		{
			string path = PathOf(g);
			Put(path, g.activeInHierarchy ? "shown" : "hidden");
			Put(path + " at", g.transform.localPosition);
			if (!g.activeInHierarchy) continue;
			foreach (var c in g.GetComponents<Component>())
			{
				switch (c)
				{
					case Text t: Put(path + " text", t.text); break;
					case Slider s: Put(path + " value", s.value); break;
					case Image i: Put(path + " image", i.sprite?.name + " " + i.color); break;
					case Animator a: Put(path + " animator", a.ToString()); break;
					case ParticleSystem p: Put(path + " particles", p.isPlaying ? "playing" : "stopped"); break;
					case Light l: Put(path + " light", l.intensity); break;
					case Button b: Put(path + " button", b.enabled ? "enabled" : "disabled"); break;
					case Dropdown d: Put(path + " options", string.Join(" ", d.options.Select(o => o.text)) + " value " + d.value); break;
				}
				// Only the game's own scripts are read by reflection, and only their public
				// instance fields of primitive, enum, string or Vector3 type.
				if (c.GetType().Assembly == gameTypes)
					foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						if (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3))
							Put($"{path} {c.GetType().Name}.{f.Name}", f.GetValue(c));
			}
		}
		foreach (var type in gameTypes.GetTypes())
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => !f.IsLiteral && (f.FieldType.IsPrimitive || f.FieldType.IsEnum)))
				Put($"{type.Name}.{f.Name}", f.GetValue(null));
		foreach (var p in Engine.Prefs) Put("saved " + p.Key, p.Value);
		Put("label", GUI.lastLabel);
		return seen;
	}

	/// <summary>Prints what differs from before; an object shown or hidden with its parent is left
	/// to its parent's line.</summary>
	static void Report(Dictionary<string, string> before)
	{
		var now = Snapshot();
		// A key already present counts as changed when its text differs. A new key counts unless
		// it is hidden or a position, so a newly shown object is reported but a new hidden one is
		// not.
		bool Changed(string key) => before.TryGetValue(key, out var old) ? old != now[key] : now[key] != "hidden" && !key.Contains(" at");
		foreach (var (key, value) in now)
		{
			if (!Changed(key)) continue;
			if (value != "shown" && value != "hidden") Console.WriteLine($"  {key}: {value}");
			else if (key.LastIndexOf('/') is int slash && (slash < 0 || !now.ContainsKey(key[..slash]) || !Changed(key[..slash])))
				Console.WriteLine($"  {value}: {key}");
		}
	}
}
