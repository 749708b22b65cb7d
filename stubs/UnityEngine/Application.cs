// Stand-in for UnityEngine.Application: opening a URL prints it; quitting asks the host to stop.
namespace UnityEngine
{
	public static class Application
	{
		private static string mPersistentDataPath;

		// Set by the host to end its frame loop.
		public static System.Action QuitHandler;

		// The player's data folder: PLAYER_DATA_DIR if set, else a folder under the user's local data. The host
		// (or a test) may point it elsewhere; PlayerPrefs then reads that folder's file.
		public static string persistentDataPath
		{
			get
			{
				if (mPersistentDataPath == null)
				{
					string dir = System.Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
					mPersistentDataPath = string.IsNullOrEmpty(dir)
						? System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "AssemblyCSharpPlayer")
						: dir;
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
			if (QuitHandler != null)
			{
				QuitHandler();
			}
		}
	}
}
