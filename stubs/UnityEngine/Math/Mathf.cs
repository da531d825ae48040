// Stand-in for UnityEngine.Mathf, written from the scripts' calls.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float wrappers over System.Math; Clamp, Clamp01 and Lerp use plain comparisons, and Lerp
	/// first clamps t to 0..1.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;

		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Tan(float f) { return (float)Math.Tan(f); }
		public static float Acos(float f) { return (float)Math.Acos(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Exp(float power) { return (float)Math.Exp(power); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }

		// Unity's Sign: 1 for zero and positive values.
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		// Math.Round rounds halves to even, as the engine does.
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Ceil(float f) { return (float)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Clamp(float value, float min, float max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static int Clamp(int value, int min, int max)
		{
			if (value < min) return min;
			if (value > max) return max;
			return value;
		}

		public static float Clamp01(float value)
		{
			if (value < 0f) return 0f;
			if (value > 1f) return 1f;
			return value;
		}

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		// Equal within a relative epsilon (or a few denormals around zero).
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8f);
		}
	}
}
