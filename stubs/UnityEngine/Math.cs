// Stands in for the Unity engine: vectors, rotations, colours, rectangles and Mathf. Rotations are
// worked out by System.Numerics.
using System;
using Num = System.Numerics;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		internal Num.Vector3 Numeric { get { return new Num.Vector3(x, y, z); } }
	}

	public struct Quaternion {
		public float x, y, z, w;

		private Quaternion(Num.Quaternion q) {
			x = q.X;
			y = q.Y;
			z = q.Z;
			w = q.W;
		}

		private Num.Quaternion Numeric { get { return new Num.Quaternion(x, y, z, w); } }

		public static Quaternion identity { get { return new Quaternion(Num.Quaternion.Identity); } }

		/// <summary>
		/// Turns z degrees about z, then x about x, then y about y, as Unity does.
		/// </summary>
		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
		}

		/// <summary>
		/// The rotation that turns the z axis toward forward, keeping y up.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward) {
			// A zero forward, or one along y, gives NaN components here, while Unity still returns
			// a usable rotation.
			Num.Vector3 f = Num.Vector3.Normalize(forward.Numeric);
			Num.Vector3 r = Num.Vector3.Normalize(Num.Vector3.Cross(Num.Vector3.UnitY, f));
			Num.Vector3 u = Num.Vector3.Cross(f, r);
			return new Quaternion(Num.Quaternion.CreateFromRotationMatrix(new Num.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Slerp(Quaternion from, Quaternion to, float t) {
			return new Quaternion(Num.Quaternion.Slerp(from.Numeric, to.Numeric, Mathf.Clamp01(t)));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.Numeric * b.Numeric);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			Num.Vector3 turned = Num.Vector3.Transform(v.Numeric, q.Numeric);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color green { get { return new Color(0f, 1f, 0f, 1f); } }

		public static Color Lerp(Color a, Color b, float t) {
			return new Color(Mathf.Lerp(a.r, b.r, t), Mathf.Lerp(a.g, b.g, t), Mathf.Lerp(a.b, b.b, t), Mathf.Lerp(a.a, b.a, t));
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Clamp01(float value) {
			return Math.Clamp(value, 0f, 1f);
		}

		public static float Lerp(float from, float to, float t) {
			return from + (to - from) * Clamp01(t);
		}

		public static float SmoothStep(float from, float to, float t) {
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}
	}
}
