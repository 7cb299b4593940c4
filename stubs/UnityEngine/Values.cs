// Stand-in for the Unity engine, not the engine: value types and small services, the maths done by System.Numerics.
using System;
using System.Globalization;
using SN = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) { return Vector3.Lerp(a, b, t); }
		public static float Distance(Vector2 a, Vector2 b) { return Vector3.Distance(a, b); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		internal SN.Vector3 N { get { return new SN.Vector3(x, y, z); } }
		internal static Vector3 From(SN.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		public float magnitude { get { return N.Length(); } }
		public Vector3 normalized { get { return magnitude < 1e-5f ? zero : From(SN.Vector3.Normalize(N)); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return From(SN.Vector3.Lerp(a.N, b.N, Mathf.Clamp(t, 0, 1))); }
		public static float Distance(Vector3 a, Vector3 b) { return SN.Vector3.Distance(a.N, b.N); }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.N + b.N); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.N - b.N); }
		public static Vector3 operator *(Vector3 a, float d) { return From(a.N * d); }
		/// <summary>
		/// This stub compares the components exactly, while Unity's == also counts vectors within
		/// about 1e-5 of each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.N == b.N; }
		public static bool operator !=(Vector3 a, Vector3 b) { return a.N != b.N; }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return N.GetHashCode(); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		SN.Quaternion N { get { return new SN.Quaternion(x, y, z, w); } }
		static Quaternion From(SN.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

		public static Quaternion Euler(Vector3 e)
		{
			const float rad = MathF.PI / 180;
			return From(SN.Quaternion.CreateFromYawPitchRoll(e.y * rad, e.x * rad, e.z * rad));
		}

		// The rotation whose forward (z) axis looks along the given direction, with y up.
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude < 1e-5f) return identity;
			var f = SN.Vector3.Normalize(forward.N);
			var side = SN.Vector3.Cross(SN.Vector3.UnitY, f);
			var r = side.LengthSquared() < 1e-10f ? SN.Vector3.UnitX : SN.Vector3.Normalize(side);
			var u = SN.Vector3.Cross(f, r);
			return From(SN.Quaternion.CreateFromRotationMatrix(new SN.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return From(SN.Quaternion.Lerp(a.N, b.N, Mathf.Clamp(t, 0, 1))); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(SN.Vector3.Transform(v.N, q.N)); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
		/// <summary>
		/// Math.Clamp throws when min is greater than max, while Unity's Mathf.Clamp returns a
		/// value without throwing.
		/// </summary>
		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		/// <summary>
		/// NextDouble never reaches 1, so max is never returned, while Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)System.Random.Shared.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		/// <summary>
		/// Unity adds no "Warning: " or "Error: " prefix. This stub writes warnings to standard
		/// output and errors to standard error, and tests search for those prefixes.
		/// </summary>
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
