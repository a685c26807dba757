// Stand-in for the Unity engine: the frame loop, the scripts' life cycle, coroutines, Invoke,
// Time and the scenes. Engine is the stand-in's own control for the host and the tests, not
// engine API: build and load scenes, run frames, press and release the pointer, press keys, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f, FixedStep = 0.02f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static double time, realtime, fixedTime;
		internal static long frame;
		internal static bool building;
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static Scene activeScene;
		static int pendingScene = -1;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Every line the stand-ins printed since the last reset.</summary>
		public static readonly List<string> log = new List<string>();
		/// <summary>Exceptions thrown by scripts since the last reset (printed, and the frame goes on).</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>Clears everything, seeds Random and keeps the preferences in the given file.</summary>
		public static void Reset(string prefsFile, int seed = 0)
		{
			objects.Clear(); coroutines.Clear(); invokes.Clear(); scenes.Clear(); log.Clear(); errors.Clear();
			time = realtime = fixedTime = 0; frame = 0; pendingScene = -1; building = false;
			Time.timeScale = 1f; Time.deltaTime = FrameTime;
			Random.rng = new System.Random(seed);
			Input.Clear(); Input.held = false; Input.touching = false;
			Physics.Clear();
			GUI.lastLabel = null;
			PlayerPrefs.Open(prefsFile);
		}

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Unloads the current scene (OnDisable, OnDestroy) and builds the one given.</summary>
		public static void LoadScene(int index)
		{
			foreach (var g in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) Destroy(g);
			activeScene = new Scene { name = scenes[index].name, buildIndex = index };
			building = true;
			try { scenes[index].build(); } finally { building = false; }
			foreach (var mb in objects.ToList().SelectMany(Scripts)) Wake(mb);
		}

		public static void LoadScene(string name) => LoadScene(scenes.FindIndex(s => s.name == name));

		internal static void RequestScene(int index)
		{
			if (index < 0 || index >= scenes.Count) Print($"Scene with build index {index} couldn't be loaded");
			else pendingScene = index;
		}

		/// <summary>A prefab stays out of the scene: it is only copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject g)
		{
			foreach (var t in Tree(g)) objects.Remove(t);
			g.prefab = true;
			return g;
		}

		internal static IEnumerable<GameObject> Tree(GameObject g) =>
			new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

		/// <summary>g and its descendants whose own active flags are all set.</summary>
		static IEnumerable<GameObject> ActiveTree(GameObject g) =>
			new[] { g }.Concat(g.transform.children.ToList().Where(c => c.gameObject.active).SelectMany(c => ActiveTree(c.gameObject)));

		static IEnumerable<MonoBehaviour> Scripts(GameObject g) => g.components.OfType<MonoBehaviour>().ToList();

		/// <summary>Awake (once) and OnEnable for the scripts of g and its active descendants.</summary>
		internal static void Wake(GameObject g)
		{
			if (building) return;
			foreach (var o in ActiveTree(g).ToList())
				foreach (var mb in Scripts(o)) Wake(mb);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (building || !mb.go.activeInHierarchy) return;
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && mb.go.activeInHierarchy && !mb.live) { mb.live = true; Send(mb, "OnEnable"); }
		}

		internal static void Disable(MonoBehaviour mb)
		{
			if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
		}

		internal static void ActiveChanged(GameObject g, bool nowActive)
		{
			if (nowActive) { Wake(g); return; }
			foreach (var o in ActiveTree(g).ToList())
				foreach (var mb in Scripts(o))
				{
					Disable(mb);
					coroutines.RemoveAll(c => c.owner == mb);
				}
		}

		internal static void Destroy(Object o)
		{
			if (o == null) return;
			if (o is Component c) { DestroyComponent(c); return; }
			var g = (GameObject)o;
			var tree = Tree(g).ToList();
			foreach (var t in tree.Where(t => t.activeInHierarchy))
				foreach (var mb in Scripts(t)) Disable(mb);
			foreach (var t in tree)
			{
				foreach (var mb in Scripts(t)) if (mb.awoken) Send(mb, "OnDestroy");
				foreach (var comp in t.components) comp.destroyed = true;
				t.destroyed = true;
				objects.Remove(t);
			}
			g.transform.parent?.children.Remove(g.transform);
			coroutines.RemoveAll(co => co.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				Disable(mb);
				Send(mb, "OnDestroy");
			}
			c.go.components.Remove(c);
			c.destroyed = true;
		}

		/// <summary>Deep copy of a GameObject with its children and components; references inside
		/// the copy point at the copy.</summary>
		internal static Object Clone(Object original)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>())
			{
				for (var t = c.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
				c.Cloned();
			}
			if (copy.activeInHierarchy) Wake(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var st = s.transform;
			var t = st is RectTransform ? new RectTransform() : new Transform();
			var g = new GameObject(s.name, t) { tag = s.tag, layer = s.layer, active = s.active };
			t.SetParent(parent);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[s] = g; map[st] = t;
			foreach (var c in s.components.Where(c => c != st))
			{
				var cc = (Component)c.CloneRaw();
				if (cc is MonoBehaviour mb) mb.awoken = mb.started = mb.live = false;
				map[c] = g.Attach(cc);
			}
			foreach (var child in st.children) CloneTree(child.gameObject, t, map);
			return g;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
					return arr;
				case IList list when list.GetType().IsGenericType:
					var copy = (IList)Activator.CreateInstance(list.GetType());
					foreach (var item in list) copy.Add(Remap(item, map));
					return copy;
				default: return value;
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a script's message by name, private ones too. An exception is printed and the
		/// frame goes on, as in the engine.</summary>
		internal static void Send(MonoBehaviour mb, string message, params object[] args)
		{
			var m = Method(mb.GetType(), message);
			if (m == null) return;
			Guard(() => m.Invoke(mb, m.GetParameters().Length == args.Length ? args : null));
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				if (e is TargetInvocationException { InnerException: not null } t) e = t.InnerException;
				errors.Add(e);
				Print($"{e.GetType().Name}: {e.Message}\n{e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.go.activeInHierarchy)
			{
				Print($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.</summary>
		static void Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) { coroutines.Remove(c); return; }
			c.notBefore = frame + 1;
			c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds - 1e-6 : 0;
		}

		static IEnumerable<MonoBehaviour> Running() =>
			objects.Where(g => g.activeInHierarchy).SelectMany(Scripts).Where(mb => mb.awoken && mb.isActiveAndEnabled).ToList();

		static void SendAll(string message)
		{
			foreach (var mb in Running()) if (mb.started && mb.isActiveAndEnabled) Send(mb, message);
		}

		/// <summary>One frame at 60 per second: Start, fixed steps (FixedUpdate, physics, triggers),
		/// Update, Invoke, coroutines, LateUpdate, OnGUI, then a pending scene load.</summary>
		public static void Frame()
		{
			frame++;
			realtime += FrameTime;
			time += FrameTime * Time.timeScale;
			foreach (var mb in Running()) if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
			while (fixedTime + FixedStep <= time + 1e-6)
			{
				fixedTime += FixedStep;
				Time.deltaTime = FixedStep;
				SendAll("FixedUpdate");
				Physics.Step(FixedStep);
			}
			Time.deltaTime = FrameTime * Time.timeScale;
			SendAll("Update");
			foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToList())
				if (invokes.Remove(i) && !i.owner.destroyed) Send(i.owner, i.method);
			foreach (var c in coroutines.ToList())
				if (coroutines.Contains(c) && frame >= c.notBefore && time >= c.until) Step(c);
			SendAll("LateUpdate");
			SendAll("OnGUI");
			Input.Clear();
			PlayerPrefs.Flush();
			if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadScene(s); }
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
		}

		/// <summary>Presses the pointer (and, with touch, a finger) at a screen point.</summary>
		public static void Press(float x, float y, bool touch = false)
		{
			Input.pointer = new Vector3(x, y);
			Input.held = Input.down = true;
			Input.touching = touch;
		}
		public static void Move(float x, float y) => Input.pointer = new Vector3(x, y);
		public static void Release() { Input.held = Input.touching = false; Input.up = true; }
		public static void Key(KeyCode key) => Input.keys.Add(key);

		/// <summary>Calls a button's onClick as a user's click: nothing when it is hidden or disabled.</summary>
		public static bool Click(UI.Button button)
		{
			if (!button.isActiveAndEnabled) return false;
			Guard(button.onClick.Invoke);
			return true;
		}

		public static IEnumerable<GameObject> SceneObjects => objects;
		public static IReadOnlyDictionary<string, string> Prefs => PlayerPrefs.values;
	}

	public static class Time
	{
		public static float deltaTime = Engine.FrameTime;
		public static float timeScale = 1f;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.realtime;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	/// <summary>Scenes are registered by the host with Engine.AddScene; a load happens at the end
	/// of the frame.</summary>
	public static class SceneManager
	{
		public static int sceneCountInBuildSettings => Engine.scenes.Count;
		public static Scene GetActiveScene() => Engine.activeScene;
		public static void LoadScene(int index) => Engine.RequestScene(index);
		public static void LoadScene(string name) => Engine.RequestScene(Engine.scenes.FindIndex(s => s.name == name));
	}
}
