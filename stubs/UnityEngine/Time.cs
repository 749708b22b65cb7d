// Stand-in for UnityEngine.Time: the clock the player (or a test) advances once per frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance(float seconds)
		{
			deltaTime = seconds;
			time += seconds;
			realtimeSinceStartup += seconds;
		}
	}
}
