// Part of the plain stand-in for the game engine (UnityEngine), written for this project: vector,
// rotation and rectangle maths, left-handed, y up, +z forward, angles in degrees.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Vectors, quaternions, rectangles and random numbers in the engine's conventions. Euler
	/// angles, look rotations and slerps all rest on one quaternion product, so their results agree
	/// with each other.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public void Normalize ()
		{
			float m = magnitude;
			if (m > 1e-5f) { x /= m; y /= m; } else { x = y = 0; }
		}

		public static float Distance (Vector2 a, Vector2 b) { return (a - b).magnitude; }

		/// <summary>The unsigned angle between two directions, in degrees.</summary>
		public static float Angle (Vector2 a, Vector2 b)
		{
			float d = a.magnitude * b.magnitude;
			if (d < 1e-15f) return 0;
			return (float)(Math.Acos(Math.Clamp((a.x * b.x + a.y * b.y) / d, -1.0, 1.0)) * Mathf.Rad2Deg);
		}

		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator * (Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public override string ToString () { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		public void Normalize () { this = normalized; }

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		/// <summary>The unsigned angle between two directions, in degrees.</summary>
		public static float Angle (Vector3 a, Vector3 b)
		{
			float d = a.magnitude * b.magnitude;
			if (d < 1e-15f) return 0;
			return (float)(Math.Acos(Math.Clamp(Dot(a, b) / d, -1.0, 1.0)) * Mathf.Rad2Deg);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static Vector3 operator / (Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		/// <summary>Equal when closer than 1e-5, as the engine compares positions.</summary>
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public override string ToString () { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion Axis (Vector3 axis, float degrees)
		{
			double h = degrees * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin(h);
			return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
		}

		/// <summary>Turns about z, then x, then y, the engine's order.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return Axis(Vector3.up, y) * Axis(Vector3.right, x) * Axis(Vector3.forward, z);
		}

		public static Quaternion Euler (Vector3 e) { return Euler(e.x, e.y, e.z); }

		public Vector3 eulerAngles {
			get {
				Vector3 r = this * Vector3.right, u = this * Vector3.up, f = this * Vector3.forward;
				// Rows of the rotation matrix R = Ry * Rx * Rz: m12 = -sin x.
				double sx = Math.Clamp(-f.y, -1.0, 1.0);
				double ex = Math.Asin(sx), ey, ez;
				if (Math.Abs(sx) < 0.99999) {
					ey = Math.Atan2(f.x, f.z);
					ez = Math.Atan2(r.y, u.y);
				} else {
					ey = Math.Atan2(-r.z, r.x);
					ez = 0;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap (double radians)
		{
			float d = (float)(radians * Mathf.Rad2Deg) % 360f;
			if (d < 0) d += 360f;
			return d >= 360f ? 0 : d;
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static float Dot (Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }

		public static float Angle (Quaternion a, Quaternion b)
		{
			// Unlike the engine, which reports 0 once the dot product is within about 1e-6 of 1,
			// this stub returns a small nonzero angle for nearly equal rotations, so RotateTowards
			// slerps instead of returning the target exactly.
			float d = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return (float)(2 * Math.Acos(d) * Mathf.Rad2Deg);
		}

		public static Quaternion LookRotation (Vector3 forward) { return LookRotation(forward, Vector3.up); }

		public static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			// A zero forward gives identity here with no message, while the engine also logs a
			// warning about a zero viewing vector.
			if (f.sqrMagnitude == 0) return identity;
			Vector3 r = Vector3.Cross(up, f).normalized;
			if (r.sqrMagnitude == 0) r = Vector3.Cross(Math.Abs(f.y) < 0.999f ? Vector3.up : Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross(f, r);
			// Columns r, u, f form the rotation matrix; convert it to a quaternion.
			float trace = r.x + u.y + f.z;
			Quaternion q;
			if (trace > 0) {
				float s = (float)Math.Sqrt(trace + 1) * 2;
				q = new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			} else if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
				q = new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			} else if (u.y > f.z) {
				float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
				q = new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			} else {
				float s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
				q = new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
			}
			return q.Normalized();
		}

		Quaternion Normalized ()
		{
			float m = (float)Math.Sqrt(Dot(this, this));
			return new Quaternion(x / m, y / m, z / m, w / m);
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float d = Dot(a, b);
			if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
			if (d > 0.9995f) return Lerp(a, b, t);
			double th = Math.Acos(d), s = Math.Sin(th);
			float wa = (float)(Math.Sin((1 - t) * th) / s), wb = (float)(Math.Sin(t * th) / s);
			return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb).Normalized();
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			return new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t).Normalized();
		}

		public static Quaternion RotateTowards (Quaternion from, Quaternion to, float maxDegrees)
		{
			float angle = Angle(from, to);
			if (angle == 0) return to;
			// Slerp clamps t to 0..1, so a negative maxDegrees leaves from unchanged here, while
			// the engine slerps unclamped and turns away from to.
			return Slerp(from, to, Math.Min(1f, maxDegrees / angle));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(u, v);
			return v + q.w * t + Vector3.Cross(u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 1f / Deg2Rad;

		public static float Sin (float f) { return (float)Math.Sin(f); }
		public static float Cos (float f) { return (float)Math.Cos(f); }
		public static float Atan2 (float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Min (float a, float b) { return a < b ? a : b; }
		public static float Max (float a, float b) { return a > b ? a : b; }
		public static float Clamp01 (float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static int FloorToInt (float f) { return (int)Math.Floor(f); }
		/// <summary>Rounds halves to the even number, as the engine does.</summary>
		public static int RoundToInt (float f) { return (int)Math.Round(f); }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }

		public bool Contains (Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
		public override string ToString () { return string.Format("({0:F0}, {1:F0}, {2:F0}, {3:F0})", x, y, width, height); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) { this.center = center; this.size = size; }

		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }
	}

	/// <summary>Only the parts the GUI scaling sets; nothing is drawn.</summary>
	public struct Matrix4x4
	{
		public Vector3 position, scale;
		public Quaternion rotation;

		public static Matrix4x4 TRS (Vector3 position, Quaternion rotation, Vector3 scale)
		{
			return new Matrix4x4 { position = position, rotation = rotation, scale = scale };
		}
	}

	public static class Random
	{
		internal static System.Random source = new System.Random();

		/// <summary>An integer from min up to, not including, max.</summary>
		public static int Range (int min, int max) { return max <= min ? min : source.Next(min, max); }
		/// <summary>
		/// NextDouble never reaches 1, so max itself is never returned, whereas the engine's float
		/// range includes max.
		/// </summary>
		public static float Range (float min, float max) { return min + (float)source.NextDouble() * (max - min); }
		/// <summary>
		/// Lies from 0 up to but not including 1, while the engine's value can be exactly 1.
		/// </summary>
		public static float value { get { return (float)source.NextDouble(); } }
	}

	public struct LayerMask
	{
		int mask;

		public int value { get { return mask; } set { mask = value; } }

		public static implicit operator int (LayerMask m) { return m.mask; }
		public static implicit operator LayerMask (int m) { return new LayerMask { mask = m }; }

		/// <summary>The layer number that the host's layer table gives the name, or -1.</summary>
		public static int NameToLayer (string name)
		{
			int layer;
			return Engine.layers.TryGetValue(name, out layer) ? layer : -1;
		}
	}
}
