using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Drawables that come from the server. The name of a download drawable is the URL the
	/// resource manager loads it from. Images with a local name (skins, asset flags) are kept in the
	/// player's data folder, so later runs load them from there instead of the server.
	/// </summary>
	public static class GamePersistantData
	{
		private const string CacheFolderName = "drawables";

		private static readonly object mLock = new object();
		private static HashSet<string> mPending = new HashSet<string>();

		/// <summary>
		/// A drawable fetched from the server every time it is shown and never kept, for images
		/// that change with each request, such as the captcha.
		/// </summary>
		public static string CreateDonwloadDrawableUrl(string url)
		{
			return url;
		}

		/// <summary>
		/// A drawable kept under localName: the file URL of the kept copy when there is one;
		/// otherwise the server URL, and the image is fetched in the background and kept for the
		/// next time.
		/// </summary>
		public static string CreateDonwloadDrawableUrl(string localName, string url)
		{
			string path = CachePath(localName);
			if (File.Exists(path))
			{
				return new Uri(path).AbsoluteUri;
			}
			KeepCopy(path, url);
			return url;
		}

		private static string CachePath(string localName)
		{
			// The local name is a file name: any separator left in it is flattened.
			string fileName = localName.Replace('/', '_').Replace('\\', '_');
			return Path.Combine(Application.persistentDataPath, CacheFolderName, fileName);
		}

		private static void KeepCopy(string path, string url)
		{
			lock (mLock)
			{
				if (!mPending.Add(path))
				{
					return;
				}
			}
			WWW www = new WWW(url);
			Task.Run(async () =>
			{
				try
				{
					while (!www.isDone)
					{
						await Task.Delay(50);
					}
					if (string.IsNullOrEmpty(www.error) && www.bytes.Length > 0)
					{
						Directory.CreateDirectory(Path.GetDirectoryName(path));
						string temp = path + ".part";
						File.WriteAllBytes(temp, www.bytes);
						File.Move(temp, path, true);
					}
				}
				catch (Exception e)
				{
					GameLogger.ErrorLog("drawable not kept: " + url + " " + e.Message);
				}
				finally
				{
					lock (mLock)
					{
						mPending.Remove(path);
					}
				}
			});
		}
	}
}
