// Stand-ins for UnityEngine.Mathf and UnityEngine.Random.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static int Max(int a, int b) => a > b ? a : b;
		public static float Clamp01(float v) => v < 0f ? 0f : v > 1f ? 1f : v;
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

		/// <summary>
		/// Never reaches max, nor does value reach 1; in Unity both ends are inclusive.
		/// </summary>
		public static float Range(float min, float max) => min + (max - min) * (float)rng.NextDouble();

		public static float value => (float)rng.NextDouble();
	}
}
