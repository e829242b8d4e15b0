// Stand-in for Unity's Time: game time driven by Engine.Frame (60 frames a second), timeScale, fixed steps of 0.02 x timeScale.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameSeconds = 1f / 60f;
		internal const float FixedSeconds = 0.02f;
		internal static double timeD;			// scaled game time
		internal static bool inFixedStep;		// deltaTime reads the fixed step inside FixedUpdate, as in Unity
		static float scale = 1f;

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : FrameSeconds * scale; } }
		public static float fixedDeltaTime { get { return FixedSeconds * scale; } }
		public static float time { get { return (float)timeD; } }

		internal static void Reset() { timeD = 0; scale = 1f; inFixedStep = false; }
	}
}
