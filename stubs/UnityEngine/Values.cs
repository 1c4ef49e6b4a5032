// Stands in for the Unity engine's value types: vectors, rotations, rectangles and touches, with
// only what the game's scripts use. Not Unity's code.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public static readonly Vector2 zero = new Vector2(0, 0);
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static readonly Quaternion identity = new Quaternion { w = 1 };

		/// <summary>
		/// Turns about z, then x, then y, by angles in degrees.
		/// </summary>
		internal static Quaternion Euler(float x, float y, float z)
		{
			Quaternion Axis(float angle, float ax, float ay, float az)
			{
				float half = angle * MathF.PI / 360, s = MathF.Sin(half);
				return new Quaternion { x = ax * s, y = ay * s, z = az * s, w = MathF.Cos(half) };
			}
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion
			{
				x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z,
			};
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	/// <summary>
	/// Only Began and Ended exist here, unlike Unity, which also has Moved, Stationary and
	/// Canceled.
	/// </summary>
	public enum TouchPhase { Began, Ended }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Only two languages exist here, while Unity's enum lists many.
	/// </summary>
	public enum SystemLanguage { English, Russian }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}
}
