// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf, Rect); System.Numerics does the arithmetic.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => N.Vector3.Distance(Num, N.Vector3.Zero);
		/// <summary>
		/// A zero vector gives NaN components here, because System.Numerics divides by its length,
		/// while Unity's normalized gives zero for a vector that short.
		/// </summary>
		public Vector3 normalized => From(N.Vector3.Normalize(Num));

		internal N.Vector3 Num => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);

		public static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.Num, b.Num);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Num + b.Num);
		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Num - b.Num);
		public static Vector3 operator -(Vector3 a) => From(-a.Num);
		public static Vector3 operator *(Vector3 a, float d) => From(a.Num * d);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	/// <summary>Kept as set, as the scripts write x, y, z, w themselves; normalized where it turns a vector.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		N.Quaternion Num => new N.Quaternion(x, y, z, w);
		static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);

		public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude == 0)
				return identity;
			var f = N.Vector3.Normalize(forward.Num);
			var r = N.Vector3.Cross(N.Vector3.UnitY, f);
			r = r.Length() < 1e-6f ? N.Vector3.UnitX : N.Vector3.Normalize(r);
			var u = N.Vector3.Cross(f, r);
			return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
		}

		/// <summary>Degrees from 0 to 360 about x, y and z, as Euler takes them.</summary>
		internal Vector3 eulerAngles
		{
			get
			{
				var q = N.Quaternion.Normalize(Num);
				var x = MathF.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
				var y = MathF.Atan2(2 * (q.X * q.Z + q.W * q.Y), 1 - 2 * (q.X * q.X + q.Y * q.Y));
				var z = MathF.Atan2(2 * (q.X * q.Y + q.W * q.Z), 1 - 2 * (q.X * q.X + q.Z * q.Z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(float radians) => (radians / Mathf.Deg2Rad % 360 + 360) % 360;

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.Num, b.Num, Mathf.Clamp01(t)));
		public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Num));
		public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Num * b.Num);
		public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.Num, N.Quaternion.Normalize(q.Num)));
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Round(float f) => MathF.Round(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);
		public static float Clamp(float f, float min, float max) => Math.Clamp(f, min, max);
		public static float Clamp01(float f) => Clamp(f, 0, 1);

		/// <summary>The shorter turn from current to target, from -180 to 180 degrees.</summary>
		public static float DeltaAngle(float current, float target)
		{
			var d = ((target - current) % 360 + 360) % 360;
			return d > 180 ? d - 360 : d;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}
}
