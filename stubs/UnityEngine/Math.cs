// Stand-in for the Unity engine (not Unity): vectors, rotations and random numbers,
// with only the members that GALBENO's scripts and its player call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			float tx = 2f * (q.y * v.z - q.z * v.y), ty = 2f * (q.z * v.x - q.x * v.z), tz = 2f * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}

		// Looks along forward with the world's up kept up (yaw, then pitch); a zero vector gives identity.
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward.magnitude == 0f)
				return identity;
			double yaw = Math.Atan2(forward.x, forward.z) / 2, pitch = -Math.Asin(forward.y / forward.magnitude) / 2;
			float sy = (float)Math.Sin(yaw), cy = (float)Math.Cos(yaw), sp = (float)Math.Sin(pitch), cp = (float)Math.Cos(pitch);
			return new Quaternion(cy * sp, sy * cp, -sy * sp, cy * cp);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			double d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0 ? -1 : 1, wa = 1 - t, wb = t;
			if (Math.Abs(d) < 0.9995)
			{
				double angle = Math.Acos(Math.Abs(d));
				wa = Math.Sin((1 - t) * angle) / Math.Sin(angle);
				wb = Math.Sin(t * angle) / Math.Sin(angle);
			}
			wb *= s;
			return new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
		}
	}

	public static class Random
	{
		static System.Random numbers = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so this float Range never returns max. Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float)numbers.NextDouble() * (max - min);
		}

		// The int form leaves max out.
		public static int Range(int min, int max)
		{
			return numbers.Next(min, max);
		}
	}
}
