// Part of the engine stand-in (no Unity counterpart): what Unity's player does between the program's calls.
// The player (or a test) sets the screen, advances time, steps coroutines and runs each GUI pass.
namespace UnityEngine
{
	public static class EngineHost
	{
		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		// Starts a frame: Time.time, Time.deltaTime and Time.realtimeSinceStartup move on by deltaTime.
		public static void AdvanceTime(float deltaTime)
		{
			Time.Advance(deltaTime);
		}

		// Resumes the coroutines whose wait is over (Unity does this after Update).
		public static void StepCoroutines()
		{
			Coroutine.StepAll();
		}

		// Around each OnGUI call: sets Event.current and resets GUI state; a Repaint pass starts a new GUI.Draws.
		public static void BeginGUI(Event e)
		{
			GUI.BeginPass(e);
		}

		public static void EndGUI()
		{
			GUI.EndPass();
		}
	}
}
