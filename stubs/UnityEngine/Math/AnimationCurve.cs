// Stand-in for UnityEngine.AnimationCurve, written from the scripts' calls: cubic Hermite between keys, clamped outside.
using System;

namespace UnityEngine
{
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = keys == null ? new Keyframe[0] : (Keyframe[])keys.Clone();
		}

		public float Evaluate(float time)
		{
			Keyframe[] k = m_Keys;
			if (k.Length == 0) return 0f;
			if (time <= k[0].time) return k[0].value;
			if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
			int i = 0;
			while (time >= k[i + 1].time) i++;
			Keyframe a = k[i];
			Keyframe b = k[i + 1];
			float dt = b.time - a.time;
			// An infinite tangent makes the segment a step that holds the left key's value.
			if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
			float s = (time - a.time) / dt;
			float s2 = s * s;
			float s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value
				+ (s3 - 2f * s2 + s) * a.outTangent * dt
				+ (-2f * s3 + 3f * s2) * b.value
				+ (s3 - s2) * b.inTangent * dt;
		}

		// A straight line from (timeStart, valueStart) to (timeEnd, valueEnd).
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
		}
	}
}
