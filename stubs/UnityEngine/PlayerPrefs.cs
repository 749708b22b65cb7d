// Stand-in for UnityEngine.PlayerPrefs: key/value settings kept in a file in the player's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
		}

		private static readonly object mLock = new object();
		private static Store mStore;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		// Read from the file on first use after a start or a Reload.
		private static Store Current
		{
			get
			{
				if (mStore == null)
				{
					mStore = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				}
				return mStore;
			}
		}

		internal static void Reload()
		{
			lock (mLock)
			{
				mStore = null;
			}
		}

		public static bool HasKey(string key)
		{
			lock (mLock)
			{
				return Current.Strings.ContainsKey(key) || Current.Ints.ContainsKey(key);
			}
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			lock (mLock)
			{
				string value;
				return Current.Strings.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			lock (mLock)
			{
				int value;
				return Current.Ints.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		// A key holds one value: setting it as a string drops an int of the same key, and the other way.
		public static void SetString(string key, string value)
		{
			lock (mLock)
			{
				Current.Ints.Remove(key);
				Current.Strings[key] = value ?? "";
				Write();
			}
		}

		public static void SetInt(string key, int value)
		{
			lock (mLock)
			{
				Current.Strings.Remove(key);
				Current.Ints[key] = value;
				Write();
			}
		}

		private static void Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			string temp = FilePath + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(Current));
			File.Move(temp, FilePath, true);
		}
	}
}
