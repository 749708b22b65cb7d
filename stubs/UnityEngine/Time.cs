// Stand-in for UnityEngine.Time: the clock the player advances once per frame.
namespace UnityEngine
{
	public static class Time
	{
		private static float mTime;
		private static float mDeltaTime;
		private static float mRealtime;
		private static int mFrameCount;

		public static float time { get { return mTime; } }
		public static float deltaTime { get { return mDeltaTime; } }
		public static float realtimeSinceStartup { get { return mRealtime; } }
		public static int frameCount { get { return mFrameCount; } }

		// Called by the host at the start of each frame.
		internal static void Advance(float seconds)
		{
			mDeltaTime = seconds;
			mTime += seconds;
			mRealtime += seconds;
			mFrameCount++;
		}
	}
}
