// Stand-in for the Unity engine: vectors, rotations, Mathf, Random, Color and Rect.
// The math hands on to System.Numerics.
using Num = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal Num.Vector3 N => new Num.Vector3(x, y, z);

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).N.LengthSquared() < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		/// <summary>
		/// Equals uses the same tolerance as ==, unlike Unity, whose Equals compares the components
		/// exactly.
		/// </summary>
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => N.GetHashCode();

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Num.Vector3.Lerp(a.N, b.N, Mathf.Clamp(t, 0, 1)));
		public static float Magnitude(Vector3 v) => v.N.Length();
		public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);
		/// <summary>
		/// A zero vector gives NaN components here, since System.Numerics divides by a length of
		/// zero; Unity returns the zero vector for a vector that short.
		/// </summary>
		public Vector3 normalized => new Vector3(Num.Vector3.Normalize(N));
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		internal Quaternion(Num.Quaternion q) : this(q.X, q.Y, q.Z, q.W) { }
		internal Num.Quaternion N => new Num.Quaternion(x, y, z, w);

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		const float Rad = System.MathF.PI / 180f;

		/// <summary>Rotates z, then x, then y degrees, as the engine does.</summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.N), angle * Rad));
		/// <summary>Turns +z toward forward, keeping the up axis level.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = forward.normalized;
			return Euler(-System.MathF.Asin(Mathf.Clamp(f.y, -1, 1)) / Rad, System.MathF.Atan2(f.x, f.z) / Rad, 0);
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Num.Quaternion.Slerp(a.N, b.N, Mathf.Clamp(t, 0, 1)));
		public static Quaternion Inverse(Quaternion q) => new Quaternion(Num.Quaternion.Inverse(q.N));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
		public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Num.Vector3.Transform(v.N, q.N));
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###}, {w:0.###})";
	}

	public static class Mathf
	{
		public static float Sin(float f) => System.MathF.Sin(f);
		public static float Abs(float f) => System.MathF.Abs(f);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static int FloorToInt(float f) => (int)System.MathF.Floor(f);
		public static float PingPong(float t, float length)
		{
			float m = t % (2 * length);
			if (m < 0) m += 2 * length;
			return length - System.MathF.Abs(m - length);
		}
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0, so each run draws the same numbers in the same order, unlike Unity, whose
		/// sequence differs from run to run.
		/// </summary>
		internal static System.Random rng = new System.Random(0);
		/// <summary>The upper bound is left out.</summary>
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (Vector3.Magnitude(v) > 1);
				return v;
			}
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
