// Stand-in for Unity's Time (a simulated clock), written from the scripts' calls.
// Each frame advances timeScale / captureFramerate (60 when 0); fixed steps of fixedDeltaTime run from an accumulator.
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_FrameTime, s_FixedTime, s_RealTime, s_LevelLoadTime, s_Accumulator;
		internal static float s_FrameDelta;
		internal static int s_FrameCount;
		// True inside FixedUpdate, the physics step and WaitForFixedUpdate coroutines.
		internal static bool s_InFixed;

		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;
		public static int captureFramerate;

		public static float time { get { return (float)(s_InFixed ? s_FixedTime : s_FrameTime); } }
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_FrameDelta; } }
		public static float timeSinceLevelLoad { get { return (float)(s_FrameTime - s_LevelLoadTime); } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float realtimeSinceStartup { get { return (float)s_RealTime; } }

		internal static int FrameRate { get { return captureFramerate > 0 ? captureFramerate : 60; } }

		internal static void BeginFrame()
		{
			s_FrameCount++;
			s_RealTime += 1.0 / FrameRate;
			s_FrameDelta = timeScale / FrameRate;
			s_FrameTime += s_FrameDelta;
			s_Accumulator += System.Math.Min(s_FrameDelta, maximumDeltaTime);
		}

		// Takes one fixed step off the accumulator, if there is one.
		internal static bool NextFixedStep()
		{
			if (fixedDeltaTime <= 0f || s_Accumulator + 1e-9 < fixedDeltaTime) return false;
			s_Accumulator -= fixedDeltaTime;
			s_FixedTime += fixedDeltaTime;
			return true;
		}

		internal static void LevelLoaded() { s_LevelLoadTime = s_FrameTime; }

		internal static void Reset()
		{
			s_FrameTime = s_FixedTime = s_RealTime = s_LevelLoadTime = s_Accumulator = 0;
			s_FrameDelta = 0f;
			s_FrameCount = 0;
			s_InFixed = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 1f / 3f;
			captureFramerate = 0;
		}
	}
}
