// Stand-in for UnityEngine's value types and maths: Vector2, Vector3, Rect, Bounds, Mathf, KeyCode and
// RaycastHit2D, with the operators and conversions that src/ uses. Written from the callers in src/.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float p_x, float p_y)
		{
			x = p_x;
			y = p_y;
		}

		public static Vector2 operator *(Vector2 p_v, float p_d) => new Vector2(p_v.x * p_d, p_v.y * p_d);
		public static implicit operator Vector3(Vector2 p_v) => new Vector3(p_v.x, p_v.y, 0f);
		public static implicit operator Vector2(Vector3 p_v) => new Vector2(p_v.x, p_v.y);

		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float p_x, float p_y, float p_z = 0f)
		{
			x = p_x;
			y = p_y;
			z = p_z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);

		public static Vector3 operator +(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x + p_b.x, p_a.y + p_b.y, p_a.z + p_b.z);
		public static Vector3 operator -(Vector3 p_a, Vector3 p_b) => new Vector3(p_a.x - p_b.x, p_a.y - p_b.y, p_a.z - p_b.z);
		public static Vector3 operator *(Vector3 p_v, float p_d) => new Vector3(p_v.x * p_d, p_v.y * p_d, p_v.z * p_d);
		public static Vector3 operator /(Vector3 p_v, float p_d) => new Vector3(p_v.x / p_d, p_v.y / p_d, p_v.z / p_d);

		public void Scale(Vector3 p_scale)
		{
			x *= p_scale.x;
			y *= p_scale.y;
			z *= p_scale.z;
		}

		// A critically damped spring toward p_target, advanced by one frame.
		public static Vector3 SmoothDamp(Vector3 p_current, Vector3 p_target, ref Vector3 p_velocity, float p_smoothTime)
		{
			// Unlike Unity, which floors p_smoothTime at 0.0001 and stops at the target rather
			// than overshoot it, this stub divides by p_smoothTime as given and has no overshoot
			// check.
			float omega = 2f / p_smoothTime;
			float x = omega * Time.deltaTime;
			float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			Vector3 change = p_current - p_target;
			Vector3 temp = (p_velocity + change * omega) * Time.deltaTime;
			p_velocity = (p_velocity - temp * omega) * decay;
			return p_target + (change + temp) * decay;
		}

		/// <summary>
		/// Prints only x and y, where Unity's Vector3 also prints z.
		/// </summary>
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00})");
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float p_x, float p_y, float p_width, float p_height)
		{
			x = p_x;
			y = p_y;
			width = p_width;
			height = p_height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 p_center, Vector3 p_size)
		{
			center = p_center;
			size = p_size;
		}
	}

	public static class Mathf
	{
		public static float Lerp(float p_a, float p_b, float p_t) => p_a + (p_b - p_a) * Math.Clamp(p_t, 0f, 1f);
	}

	public enum KeyCode
	{
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		A,
		B,
		Z
	}

	public struct RaycastHit2D
	{
	}
}
