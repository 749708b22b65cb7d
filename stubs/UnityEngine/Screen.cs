// Stand-in for UnityEngine.Screen: the size of the player's window (set by the host).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}
}
