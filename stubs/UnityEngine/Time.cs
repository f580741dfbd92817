// Stand-in for Unity's Time (engine not available here).

namespace UnityEngine
{
	/// <summary>Game time, advanced by Host.Step: each frame is 1/60 s of real time, scaled by timeScale.</summary>
	public static class Time
	{
		internal const float FrameSeconds = 1f / 60f;
		internal static double timeD;
		internal static double fixedTimeD;
		internal static int frames;
		internal static bool inFixedStep;
		static float scale = 1f;
		static float fixedDelta = 0.02f;

		public static float deltaTime { get { return inFixedStep ? fixedDelta : FrameSeconds * scale; } }
		public static float time { get { return (float)(inFixedStep ? fixedTimeD : timeD); } }
		public static float fixedTime { get { return (float)fixedTimeD; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static int frameCount { get { return frames; } }
		public static float realtimeSinceStartup { get { return frames * FrameSeconds; } }

		internal static void Reset()
		{
			timeD = fixedTimeD = 0;
			frames = 0;
			inFixedStep = false;
			scale = 1f;
			fixedDelta = 0.02f;
		}
	}
}
