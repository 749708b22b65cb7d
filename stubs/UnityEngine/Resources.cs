// Stand-in for UnityEngine.Resources: loads the program's files from its Resources folder (src/Resources,
// copied beside the built program). A path has no extension, as in Unity. Images and fonts come back as named
// placeholders (also when missing, as missing art); a missing text file comes back null.
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static string mFolder;

		// The folder Load reads; by default the Resources folder beside the running program.
		public static string Folder
		{
			get { return mFolder ?? Path.Combine(System.AppContext.BaseDirectory, "Resources"); }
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

		public static EngineObject Load(string path, System.Type type)
		{
			string name = Path.GetFileName(path);
			string file = FindFile(path);
			bool image = file != null && file.EndsWith(".png", System.StringComparison.OrdinalIgnoreCase);
			EngineObject asset = null;
			if (type == typeof(Font))
			{
				asset = new Font();
			}
			else if (type == typeof(Texture2D) || image)
			{
				Texture2D texture = new Texture2D(0, 0);
				if (file != null)
				{
					texture.LoadImage(File.ReadAllBytes(file));
				}
				asset = texture;
			}
			else if (file != null && type.IsAssignableFrom(typeof(TextAsset)))
			{
				asset = new TextAsset { text = File.ReadAllText(file) };
			}
			if (asset != null)
			{
				asset.name = name;
			}
			return asset;
		}

		private static string FindFile(string path)
		{
			string full = Path.Combine(Folder, path.Replace('\\', '/').TrimStart('/'));
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir))
			{
				return null;
			}
			foreach (string candidate in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(candidate) == Path.GetFileName(full))
				{
					return candidate;
				}
			}
			return null;
		}
	}
}
