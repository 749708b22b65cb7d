// Stand-in for UnityEngine.Screen: the size of the player's window (set by the host).
namespace UnityEngine
{
	public static class Screen
	{
		private static int mWidth = 1024;
		private static int mHeight = 768;

		public static int width { get { return mWidth; } }
		public static int height { get { return mHeight; } }
		public static float dpi { get { return 96f; } }

		internal static void SetSize(int width, int height)
		{
			mWidth = width;
			mHeight = height;
		}
	}
}
