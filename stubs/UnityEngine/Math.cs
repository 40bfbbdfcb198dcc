// A plain stand-in for the Unity engine: the math types the scripts call.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => -1f * a;
		public static Vector3 operator *(float f, Vector3 a) => new Vector3(f * a.x, f * a.y, f * a.z);
		public static Vector3 operator *(Vector3 a, float f) => f * a;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Normalize(Vector3 a)
		{
			float length = (float)Math.Sqrt(Dot(a, a));
			return length > 1e-5f ? a * (1f / length) : new Vector3();
		}
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + Math.Clamp(t, 0f, 1f) * (b - a);
		public override string ToString() => FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z) { this.x = x; this.y = y; this.z = z; w = 0f; }
	}

	/// <summary>
	/// Unlike Unity's Quaternion, this one has no x, y, z or w fields and no
	/// Quaternion-by-Quaternion product; it can only turn a vector.
	/// </summary>
	public struct Quaternion // held as the axes that right, up and forward turn into
	{
		Vector3 right, up, forward;
		internal Quaternion(Vector3 right, Vector3 up, Vector3 forward) { this.right = right; this.up = up; this.forward = forward; }
		public static Quaternion identity => AngleAxis(0f, Vector3.up);
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 k = Vector3.Normalize(axis);
			float a = angle * Mathf.PI / 180f, c = (float)Math.Cos(a), s = (float)Math.Sin(a);
			Func<Vector3, Vector3> turn = v => c * v + s * Vector3.Cross(k, v) + (1f - c) * Vector3.Dot(k, v) * k; // Rodrigues
			return new Quaternion(turn(new Vector3(1f, 0f, 0f)), turn(Vector3.up), turn(Vector3.forward));
		}
		public static Vector3 operator *(Quaternion q, Vector3 v) => v.x * q.right + v.y * q.up + v.z * q.forward;
	}

	public struct Matrix4x4 // rotation and translation only
	{
		internal Quaternion rotation;
		internal Vector3 position;
		public static Vector4 operator *(Matrix4x4 m, Vector4 v)
		{
			Vector3 p = m.rotation * new Vector3(v.x, v.y, v.z) + v.w * m.position;
			return new Vector4(p.x, p.y, p.z) { w = v.w };
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int Max(int a, int b) => Math.Max(a, b);
	}
}
