using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset stand-in, the game's statics as at launch and a fresh save.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly List<(FieldInfo field, object value)> launchStatics = typeof(TutorialScript).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	protected readonly string prefs = Path.GetTempFileName();

	protected GameTest() => File.Delete(prefs);

	public void Dispose() => File.Delete(prefs);

	/// <summary>Starts a scene as the host does, on this test's save.</summary>
	protected void Start(string scene)
	{
		foreach (var (field, value) in launchStatics) field.SetValue(null, value);
		Program.Start(scene, prefs);
		Engine.Frame();
	}

	/// <summary>Starts Home on a save that has finished the tutorial and holds the values given.</summary>
	protected void StartSaved(params (string key, int value)[] saved)
	{
		Start("Home");
		PlayerPrefs.SetInt("tutorialDP", 1);
		foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
		Engine.Frame();
		Start("Home");
	}

	/// <summary>A user's command, as typed into the host; it must be carried out.</summary>
	protected void Do(string command) => Assert.Null(Program.Command(command.Split(' ')));

	protected static T Find<T>(string name) => Engine.SceneObjects.First(g => g.name == name).GetComponent<T>();
	protected static GameObject Find(string name) => Engine.SceneObjects.First(g => g.name == name);
	protected static bool Printed(string line) => Engine.log.Contains(line);
}
