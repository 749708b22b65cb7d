// Stand-in for UnityEngine.Application: opening a URL prints it; quitting asks the host to stop.
namespace UnityEngine
{
	public static class Application
	{
		private static string mPersistentDataPath;

		// The host sets this to end its frame loop; without a host Quit only records the request.
		public static System.Action QuitHandler;

		public static bool IsQuitRequested { get; private set; }

		// The player's data folder: PLAYER_DATA_DIR if set, else a folder under the user's local data.
		public static string persistentDataPath
		{
			get
			{
				if (mPersistentDataPath == null)
				{
					string dir = System.Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
					if (string.IsNullOrEmpty(dir))
					{
						dir = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "AssemblyCSharpPlayer");
					}
					mPersistentDataPath = dir;
				}
				return mPersistentDataPath;
			}
			set
			{
				mPersistentDataPath = value;
				PlayerPrefs.Reload();
			}
		}

		public static void OpenURL(string url)
		{
			System.Console.Out.WriteLine("open-url " + url);
			System.Console.Out.Flush();
		}

		public static void Quit()
		{
			IsQuitRequested = true;
			if (QuitHandler != null)
			{
				QuitHandler();
			}
		}
	}
}
