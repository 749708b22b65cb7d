// Stand-in for UnityEngine.Resources: loads the program's files from its Resources folder (src/Resources,
// copied beside the built assembly). A path has no extension, as in Unity. Missing images and fonts come back
// as named placeholders; missing text comes back null.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly string[] mImageExtensions = { ".png", ".jpg", ".jpeg" };
		private static string mFolder;

		// The folder Load reads; by default the Resources folder beside the running program.
		public static string Folder
		{
			get
			{
				if (mFolder == null)
				{
					mFolder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
				}
				return mFolder;
			}
			set { mFolder = value; }
		}

		public static EngineObject Load(string path)
		{
			return Load(path, typeof(EngineObject));
		}

		public static T Load<T>(string path) where T : EngineObject
		{
			return Load(path, typeof(T)) as T;
		}

		public static EngineObject Load(string path, System.Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path))
			{
				return null;
			}
			string assetName = Path.GetFileName(path);
			string file = FindFile(path);
			if (systemTypeInstance == typeof(Font))
			{
				return new Font(assetName);
			}
			if (typeof(Texture).IsAssignableFrom(systemTypeInstance) || (file != null && IsImage(file)))
			{
				if (file == null && systemTypeInstance == typeof(EngineObject))
				{
					return null;
				}
				Texture2D tex = new Texture2D(0, 0);
				tex.name = assetName;
				if (file != null)
				{
					tex.LoadImage(File.ReadAllBytes(file));
				}
				return tex;
			}
			if (file == null)
			{
				return null;
			}
			if (systemTypeInstance == typeof(EngineObject) || systemTypeInstance == typeof(TextAsset))
			{
				return new TextAsset(assetName, File.ReadAllBytes(file));
			}
			return null;
		}

		public static void UnloadUnusedAssets()
		{
		}

		private static bool IsImage(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return System.Array.IndexOf(mImageExtensions, ext) >= 0;
		}

		private static string FindFile(string path)
		{
			string relative = path.Replace('\\', '/').TrimStart('/');
			string full = Path.Combine(Folder, relative.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full);
			string fileName = Path.GetFileName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string candidate in Directory.GetFiles(dir, fileName + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(candidate) == fileName && !candidate.EndsWith(".meta", System.StringComparison.Ordinal))
				{
					return candidate;
				}
			}
			if (File.Exists(full))
			{
				return full;
			}
			return null;
		}
	}
}
