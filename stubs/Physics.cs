// Stand-in for the Unity engine: box colliders, raycasts, triggers and rigidbodies; the camera,
// the screen and the input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>
		/// Any collider other than a BoxCollider has a box of zero size at its position, unlike
		/// Unity, where each collider has its own shape.
		/// </summary>
		internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);
	}

	/// <summary>An axis-aligned box from the position and the scale.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal override (Vector3 min, Vector3 max) Bounds
		{
			get
			{
				var s = transform.lossyScale;
				var c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
				var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
				return (c - half, c + half);
			}
		}
	}

	public enum ForceMode { Force, Impulse }

	/// <summary>Moved by its velocity and pulled by gravity at each fixed step (mass 1).</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force : force * Engine.FixedStep;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform => collider?.transform;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Clear() => touching.Clear();

		static List<Collider> Active() =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();

		/// <summary>The nearest box on the given layers within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			float best = maxDistance;
			foreach (var c in Active().Where(c => ((1 << c.gameObject.layer) & layerMask) != 0))
			{
				var (min, max) = c.Bounds;
				// near starts at 0, so a ray whose origin lies inside a box hits it at the origin,
				// unlike Unity, where a raycast does not detect a collider it starts inside.
				float near = 0, far = best;
				bool miss = false;
				for (int axis = 0; axis < 3 && !miss; axis++)
				{
					float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
					float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
					float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z, hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
					if (Math.Abs(d) < 1e-9f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (miss) continue;
				best = near;
				hit = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
			}
			return hit.collider != null;
		}

		static bool Overlap(Collider a, Collider b)
		{
			var (amin, amax) = a.Bounds;
			var (bmin, bmax) = b.Bounds;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		/// <summary>A fixed step: rigidbodies move, then a pair where one side is a trigger gets
		/// OnTriggerEnter on both objects when they meet and OnTriggerExit when they part.</summary>
		internal static void Step(float dt)
		{
			foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
				body.transform.position += body.velocity * dt;
			}
			var colliders = Active();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// No Rigidbody is needed on either side, unlike Unity, which sends trigger
					// messages only when one of the pair has a Rigidbody.
					if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
						now.Add(a.id < b.id ? (a, b) : (b, a));
				}
			foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
			{
				Tell(a, "OnTriggerEnter", b);
				Tell(b, "OnTriggerEnter", a);
			}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p)).ToList())
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
				{
					Tell(a, "OnTriggerExit", b);
					Tell(b, "OnTriggerExit", a);
				}
			// An object deactivated meanwhile leaves its pairs, so it meets anew when it comes back.
			now.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy);
			touching = now;
		}

		static void Tell(Collider target, string message, Collider other)
		{
			if (!target.gameObject.activeInHierarchy) return;
			foreach (var mb in target.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(mb, message, other);
		}
	}

	/// <summary>A pinhole looking along its +z with a 60° vertical field of view.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		float Tan => MathF.Tan(fieldOfView * MathF.PI / 360f);
		Vector3 Direction(Vector3 screen) =>
			new Vector3((screen.x - Screen.width / 2f) / (Screen.height / 2f) * Tan, (screen.y - Screen.height / 2f) / (Screen.height / 2f) * Tan, 1);

		public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position + transform.rotation * (Direction(screen) * screen.z);
		public Ray ScreenPointToRay(Vector3 screen) => new Ray(transform.position, transform.rotation * Direction(screen));
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			var local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float scale = Screen.height / 2f / Tan / local.z;
			return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
		}
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	/// <summary>A portrait phone screen of 1080 × 1920.</summary>
	public static class Screen
	{
		public static int width => 1080;
		public static int height => 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	}

	public enum KeyCode { None, E }

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>One pointer ("Fire1", the mouse position) and at most one touch, set by Engine.Press,
	/// Engine.Move and Engine.Release.</summary>
	public static class Input
	{
		internal static bool held, down, up, touching;
		internal static Vector3 pointer;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static void Clear() { down = up = false; keys.Clear(); }

		public static Vector3 mousePosition => pointer;
		public static int touchCount => touching ? 1 : 0;
		public static Touch GetTouch(int index) => new Touch { position = new Vector2(pointer.x, pointer.y) };
		/// <summary>
		/// The button name is ignored: every name reads the one pointer.
		/// </summary>
		public static bool GetButton(string name) => held;
		public static bool GetButtonDown(string name) => down;
		public static bool GetButtonUp(string name) => up;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}
}
