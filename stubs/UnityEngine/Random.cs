// Stand-in for Unity's Random (seedable xorshift generator): not Unity's code.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int seedValue;
		static uint s0, s1, s2, s3;

		static Random() { seed = Environment.TickCount; }

		// Setting the seed restarts the sequence, so the same seed gives the same numbers.
		public static int seed
		{
			get { return seedValue; }
			set
			{
				seedValue = value;
				ulong sm = (ulong)(uint)value;
				s0 = Mix(ref sm); s1 = Mix(ref sm); s2 = Mix(ref sm); s3 = Mix(ref sm);
				if ((s0 | s1 | s2 | s3) == 0) s3 = 1;
			}
		}

		static uint Mix(ref ulong state)
		{
			ulong z = state += 0x9E3779B97F4A7C15UL;
			z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
			z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
			return (uint)((z ^ (z >> 31)) >> 32);
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// In [0, 1], both ends included.
		public static float value { get { return (Next() & 0x7FFFFF) / (float)0x7FFFFF; } }

		// In [min, max], both ends included.
		public static float Range(float min, float max) { return min + (max - min) * value; }

		// In [min, max): max is never returned unless it equals min.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + (long)(Next() % (ulong)((long)max - min)));
			return (int)(min - (long)(Next() % (ulong)((long)min - max)));
		}
	}
}
