// Stand-in for UnityEngine.Random, written from the scripts' calls: a seedable generator whose whole state is `seed`.
using System;

namespace UnityEngine
{
	public static class Random
	{
		// The generator's state; reading it and writing it back later repeats the sequence from that point.
		static uint s_State = 0x2545F491;

		public static int seed
		{
			get { return unchecked((int)s_State); }
			set { s_State = unchecked((uint)value); }
		}

		// One step of a full-period 32-bit linear congruential generator, its output mixed.
		static uint Next()
		{
			unchecked
			{
				s_State = s_State * 1664525u + 1013904223u;
				uint v = s_State;
				v ^= v >> 16;
				v *= 0x7feb352du;
				v ^= v >> 15;
				v *= 0x846ca68bu;
				v ^= v >> 16;
				return v;
			}
		}

		// A float in [0, 1], both ends included.
		public static float value { get { return (Next() >> 8) * (1f / 16777215f); } }

		// An int in [min, max): the upper bound is excluded.
		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return min + (int)(Next() % (uint)(max - min));
			return min - (int)(Next() % (uint)(min - max));
		}
	}
}
