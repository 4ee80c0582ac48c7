// Stand-in for Unity's engine (not a rebuild): the math types, as the game's scripts call them.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
		}

		/// <summary>
		/// Prints up to three decimals and drops trailing zeros, unlike Unity, which prints a fixed
		/// number of decimals.
		/// </summary>
		public override string ToString() { return FormattableString.Invariant($"({x:0.###}, {y:0.###}, {z:0.###})"); }
	}

	/// <summary>
	/// Rotations compose as Unity's do: Euler angles turn about z, then x, then y.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z), t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		// A zero quaternion, as new Quaternion() gives, counts as no rotation.
		internal Quaternion normalized {
			get {
				float m = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
				return m < 1e-6f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
			}
		}

		public static Quaternion Euler(float x, float y, float z) { return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z); }
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Quaternion Turn(float ax, float ay, float az, float degrees) {
			double r = degrees * Math.PI / 360;
			float s = (float)Math.Sin(r);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(r));
		}

		public static Quaternion LookRotation(Vector3 forward) {
			return Euler(Mathf.Degrees(Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z))),
				Mathf.Degrees(Math.Atan2(forward.x, forward.z)), 0);
		}

		public Vector3 eulerAngles {
			get {
				double sx = Math.Max(-1, Math.Min(1, -2 * (y * z - w * x)));
				if(Math.Abs(sx) > 0.99999) {
					return Wrap(Math.Asin(sx), Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z)), 0);
				}
				return Wrap(Math.Asin(sx), Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)),
					Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)));
			}
		}

		static Vector3 Wrap(double x, double y, double z) {
			return new Vector3(Mathf.Angle(Mathf.Degrees(x)), Mathf.Angle(Mathf.Degrees(y)), Mathf.Angle(Mathf.Degrees(z)));
		}
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float DeltaAngle(float current, float target) { return Angle(target - current + 180) - 180; }

		internal static float Degrees(double radians) { return (float)(radians * 180 / Math.PI); }

		// Kept in 0..360, as Unity reports Euler angles (adding 0 turns -0 into 0).
		internal static float Angle(float degrees) {
			float a = degrees % 360;
			return a < 0 ? a + 360 : a + 0f;
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
	}

	/// <summary>
	/// One generator for the whole game; the host may seed it.
	/// </summary>
	public static class Random {
		static System.Random generator = new System.Random();
		/// <summary>
		/// The seed feeds System.Random, so a given seed yields other numbers than the same seed
		/// does in Unity.
		/// </summary>
		public static int seed { set { generator = new System.Random(value); } }
		/// <summary>
		/// NextDouble stays below 1, so max is never returned, unlike Unity's float Range, which
		/// can return it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}
}
