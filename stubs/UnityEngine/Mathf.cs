// Stand-in for UnityEngine.Mathf.
namespace UnityEngine
{
	public struct Mathf
	{
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static int Min(int a, int b) { return System.Math.Min(a, b); }
		public static float Min(float a, float b) { return System.Math.Min(a, b); }
		public static int Max(int a, int b) { return System.Math.Max(a, b); }
		public static float Max(float a, float b) { return System.Math.Max(a, b); }
		public static int RoundToInt(float f) { return (int)System.Math.Round(f, System.MidpointRounding.ToEven); }
		public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static float Clamp01(float value)
		{
			return Clamp(value, 0f, 1f);
		}

		// Unity clamps t to 0..1.
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}
}
