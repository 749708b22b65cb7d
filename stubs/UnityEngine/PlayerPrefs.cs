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
			public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
		}

		private static readonly object mLock = new object();
		private static Store mStore;

		private static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		private static Store Current
		{
			get
			{
				if (mStore == null)
				{
					mStore = new Store();
					string path = FilePath;
					if (File.Exists(path))
					{
						mStore = JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) ?? new Store();
					}
				}
				return mStore;
			}
		}

		// Drops the cached values so the next access reads the file again.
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
				Store s = Current;
				return s.Strings.ContainsKey(key) || s.Ints.ContainsKey(key) || s.Floats.ContainsKey(key);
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

		public static void SetString(string key, string value)
		{
			lock (mLock)
			{
				Store s = Current;
				s.Ints.Remove(key);
				s.Floats.Remove(key);
				s.Strings[key] = value ?? "";
				Write();
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			lock (mLock)
			{
				int value;
				return Current.Ints.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static void SetInt(string key, int value)
		{
			lock (mLock)
			{
				Store s = Current;
				s.Strings.Remove(key);
				s.Floats.Remove(key);
				s.Ints[key] = value;
				Write();
			}
		}

		public static float GetFloat(string key, float defaultValue)
		{
			lock (mLock)
			{
				float value;
				return Current.Floats.TryGetValue(key, out value) ? value : defaultValue;
			}
		}

		public static void SetFloat(string key, float value)
		{
			lock (mLock)
			{
				Store s = Current;
				s.Strings.Remove(key);
				s.Ints.Remove(key);
				s.Floats[key] = value;
				Write();
			}
		}

		public static void DeleteKey(string key)
		{
			lock (mLock)
			{
				Store s = Current;
				s.Strings.Remove(key);
				s.Ints.Remove(key);
				s.Floats.Remove(key);
				Write();
			}
		}

		public static void Save()
		{
			lock (mLock)
			{
				Write();
			}
		}

		private static void Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			string path = FilePath;
			string temp = path + ".tmp";
			File.WriteAllText(temp, JsonSerializer.Serialize(Current));
			File.Move(temp, path, true);
		}
	}
}
