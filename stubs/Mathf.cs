// Stand-ins for UnityEngine.Mathf and UnityEngine.Random.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static int Max(int a, int b) => a > b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static int Min(int a, int b) => a < b ? a : b;
		public static float Min(float a, float b) => a < b ? a : b;
		public static int Abs(int v) => Math.Abs(v);
		public static float Abs(float v) => Math.Abs(v);
		public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float Floor(float f) => (float)Math.Floor(f);
		public static float Round(float f) => (float)Math.Round(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Cos(float f) => (float)Math.Cos(f);
	}

	public static class Random
	{
		static int s;
		static System.Random rng = new System.Random(0);

		// Obsolete in Unity.
		public static int seed
		{
			get => s;
			set
			{
				s = value;
				rng = new System.Random(value);
			}
		}

		// max is exclusive for ints.
		public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);

		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();

		public static float value => (float)rng.NextDouble();
	}
}
