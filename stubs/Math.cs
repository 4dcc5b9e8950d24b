// Stand-in for the Unity engine, to run the game's scripts here: vectors, rotations, colours, curves.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static Vector2 operator + (Vector2 a, Vector2 b)
		{
			return new Vector2 (a.x + b.x, a.y + b.y);
		}

		public static implicit operator Vector2 (Vector3 v)
		{
			return new Vector2 (v.x, v.y);
		}

		public static implicit operator Vector3 (Vector2 v)
		{
			return new Vector3 (v.x, v.y, 0);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y)
		{
			this.x = x;
			this.y = y;
			this.z = 0;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }
		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }
		public static Vector3 right { get { return new Vector3 (1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }

		public Vector3 normalized {
			get {
				float m = magnitude;
				return m > 1e-5f ? this / m : zero;
			}
		}

		/// <summary>
		/// Dot, Cross and Scale are internal here, so only the stubs can call them. In Unity they
		/// are public.
		/// </summary>
		internal static float Dot (Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		internal static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		internal static Vector3 Scale (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator - (Vector3 a)
		{
			return new Vector3 (-a.x, -a.y, -a.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator / (Vector3 a, float d)
		{
			return new Vector3 (a.x / d, a.y / d, a.z / d);
		}

		// As in Unity: equal when closer than 1e-5.
		public static bool operator == (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return Dot (d, d) < 9.99999944E-11f;
		}

		public static bool operator != (Vector3 a, Vector3 b)
		{
			return !(a == b);
		}

		public override bool Equals (object o)
		{
			return o is Vector3 && this == (Vector3)o;
		}

		public override int GetHashCode ()
		{
			return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		internal static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			axis = axis.normalized;
			double h = angle * Math.PI / 360.0;
			float s = (float)Math.Sin (h);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (h));
		}

		// Unity's order: Z first, then X, then Y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 e)
		{
			return Euler (e.x, e.y, e.z);
		}

		internal Vector3 eulerAngles {
			get {
				Vector3 r = this * Vector3.right, u = this * Vector3.up, f = this * Vector3.forward;
				// Columns of the rotation matrix R = Ry Rx Rz are r, u and f.
				float m12 = f.y, m02 = f.x, m22 = f.z, m10 = r.y, m11 = u.y, m20 = r.z, m00 = r.x;
				float sx = Mathf.Clamp (-m12, -1, 1);
				double ex = Math.Asin (sx), ey, ez;
				if (Math.Abs (sx) < 0.9999f) {
					ey = Math.Atan2 (m02, m22);
					ez = Math.Atan2 (m10, m11);
				} else {
					ey = Math.Atan2 (-m20, m00);
					ez = 0;
				}
				return new Vector3 (Deg (ex), Deg (ey), Deg (ez));
			}
		}

		static float Deg (double rad)
		{
			float d = (float)(rad * 180.0 / Math.PI) % 360f;
			return d < 0 ? d + 360f : d;
		}

		internal static Quaternion Inverse (Quaternion q)
		{
			return new Quaternion (-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			return LookRotation (forward, Vector3.up);
		}

		internal static Quaternion LookRotation (Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized;
			if (f == Vector3.zero)
				return identity;
			Vector3 r = Vector3.Cross (up, f).normalized;
			if (r == Vector3.zero)
				r = Vector3.Cross (Vector3.forward, f).normalized;
			Vector3 u = Vector3.Cross (f, r);
			return FromMatrix (r.x, u.x, f.x, r.y, u.y, f.y, r.z, u.z, f.z);
		}

		static Quaternion FromMatrix (float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22)
		{
			float t = m00 + m11 + m22;
			Quaternion q;
			if (t > 0) {
				float s = (float)Math.Sqrt (t + 1) * 2;
				q = new Quaternion ((m21 - m12) / s, (m02 - m20) / s, (m10 - m01) / s, 0.25f * s);
			} else if (m00 > m11 && m00 > m22) {
				float s = (float)Math.Sqrt (1 + m00 - m11 - m22) * 2;
				q = new Quaternion (0.25f * s, (m01 + m10) / s, (m02 + m20) / s, (m21 - m12) / s);
			} else if (m11 > m22) {
				float s = (float)Math.Sqrt (1 + m11 - m00 - m22) * 2;
				q = new Quaternion ((m01 + m10) / s, 0.25f * s, (m12 + m21) / s, (m02 - m20) / s);
			} else {
				float s = (float)Math.Sqrt (1 + m22 - m00 - m11) * 2;
				q = new Quaternion ((m02 + m20) / s, (m12 + m21) / s, 0.25f * s, (m10 - m01) / s);
			}
			return Normalize (q);
		}

		static Quaternion Normalize (Quaternion q)
		{
			float m = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return m < 1e-6f ? identity : new Quaternion (q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			float s = d < 0 ? -1 : 1;
			return Normalize (new Quaternion (a.x + (s * b.x - a.x) * t, a.y + (s * b.y - a.y) * t, a.z + (s * b.z - a.z) * t, a.w + (s * b.w - a.w) * t));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01 (t);
			double d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (d < 0) {
				d = -d;
				b = new Quaternion (-b.x, -b.y, -b.z, -b.w);
			}
			if (d > 0.9995)
				return Lerp (a, b, t);
			double th = Math.Acos (d), sn = Math.Sin (th);
			float wa = (float)(Math.Sin ((1 - t) * th) / sn), wb = (float)(Math.Sin (t * th) / sn);
			return new Quaternion (a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross (u, v);
			return v + q.w * t + Vector3.Cross (u, t);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }
		public static Color black { get { return new Color (0, 0, 0, 1); } }
		public static Color red { get { return new Color (1, 0, 0, 1); } }
		public static Color green { get { return new Color (0, 1, 0, 1); } }

		public static Color Lerp (Color a, Color b, float t)
		{
			t = Mathf.Clamp01 (t);
			return new Color (a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// As in Unity: equal when closer than 1e-5.
		public static bool operator == (Color x, Color y)
		{
			float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}

		public static bool operator != (Color x, Color y)
		{
			return !(x == y);
		}

		public override bool Equals (object o)
		{
			return o is Color && this == (Color)o;
		}

		public override int GetHashCode ()
		{
			return r.GetHashCode () ^ g.GetHashCode () << 2 ^ b.GetHashCode () >> 2 ^ a.GetHashCode () >> 1;
		}

		public override string ToString ()
		{
			return string.Format ("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains (float px, float py)
		{
			return px >= x && px < x + width && py >= y && py < y + height;
		}
	}

	public struct Bounds
	{
		Vector3 _center, _extents;

		internal Bounds (Vector3 center, Vector3 size)
		{
			_center = center;
			_extents = size * 0.5f;
		}

		public Vector3 center { get { return _center; } }
		public Vector3 extents { get { return _extents; } }
		public Vector3 size { get { return _extents * 2; } }
		internal Vector3 min { get { return _center - _extents; } }
		internal Vector3 max { get { return _center + _extents; } }

		internal static Bounds FromPoints (Vector3[] p)
		{
			if (p.Length == 0)
				return new Bounds ();
			Vector3 lo = p [0], hi = p [0];
			foreach (Vector3 v in p) {
				lo = new Vector3 (Math.Min (lo.x, v.x), Math.Min (lo.y, v.y), Math.Min (lo.z, v.z));
				hi = new Vector3 (Math.Max (hi.x, v.x), Math.Max (hi.y, v.y), Math.Max (hi.z, v.z));
			}
			return new Bounds ((lo + hi) * 0.5f, hi - lo);
		}

		internal bool Intersects (Bounds o)
		{
			// Boxes that are up to 1e-4 apart on an axis still count as intersecting here. Unity's
			// Intersects has no such tolerance.
			const float e = 1e-4f;
			return min.x <= o.max.x + e && max.x >= o.min.x - e && min.y <= o.max.y + e && max.y >= o.min.y - e
				&& min.z <= o.max.z + e && max.z >= o.min.z - e;
		}
	}

	public struct Ray
	{
		Vector3 _direction;

		public Ray (Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			_direction = direction.normalized;
		}

		public Vector3 origin { get; set; }
		internal Vector3 direction { get { return _direction; } }
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}

		public static float Clamp (float v, float min, float max)
		{
			return v < min ? min : v > max ? max : v;
		}

		public static float Clamp01 (float v)
		{
			return Clamp (v, 0, 1);
		}

		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}

		public static float Cos (float f)
		{
			return (float)Math.Cos (f);
		}

		public static float Exp (float f)
		{
			return (float)Math.Exp (f);
		}

		public static int FloorToInt (float f)
		{
			return (int)Math.Floor (f);
		}

		public static int Min (int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01 (t);
		}

		public static float LerpAngle (float a, float b, float t)
		{
			float d = (b - a) % 360f;
			if (d > 180f)
				d -= 360f;
			else if (d < -180f)
				d += 360f;
			return a + d * Clamp01 (t);
		}
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe (float time, float value) : this (time, value, 0, 0)
		{
		}

		// Scene data: a curve with its tangents, as the editor stores it (1, 1 gives a straight line).
		public Keyframe (float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve (params Keyframe[] keys)
		{
			this.keys = (Keyframe[])keys.Clone ();
			Array.Sort (this.keys, (p, q) => p.time.CompareTo (q.time));
		}

		// Hermite spline through the keys, held flat past the ends.
		public float Evaluate (float t)
		{
			if (keys.Length == 0)
				return 0;
			if (t <= keys [0].time)
				return keys [0].value;
			for (int i = 1; i < keys.Length; i++) {
				Keyframe k0 = keys [i - 1], k1 = keys [i];
				if (t < k1.time) {
					float dt = k1.time - k0.time, s = (t - k0.time) / dt, s2 = s * s, s3 = s2 * s;
					return (2 * s3 - 3 * s2 + 1) * k0.value + (s3 - 2 * s2 + s) * dt * k0.outTangent
						+ (-2 * s3 + 3 * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
				}
			}
			return keys [keys.Length - 1].value;
		}
	}

	public static class Random
	{
		/// <summary>
		/// The seed is always 1, and Engine.Reset sets it back to 1, so every run draws the same
		/// numbers. Unity seeds its generator differently on each start.
		/// </summary>
		internal static System.Random rng = new System.Random (1);

		public static int Range (int min, int max)
		{
			return max <= min ? min : rng.Next (min, max);
		}

		public static float Range (float min, float max)
		{
			// NextDouble is below 1, so the result is never max itself. Unity's float Range can
			// return max.
			return min + (float)rng.NextDouble () * (max - min);
		}
	}
}
