// Stand-in for UnityEngine.WWW: a real HTTP request (GET, or POST of a form) or a file:// read, run in the background.
// A coroutine that yields it resumes once isDone.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient mClient = new HttpClient();

		private readonly string mUrl;
		private volatile bool mDone;
		private string mError;
		private byte[] mBytes = new byte[0];

		public WWW(string url)
			: this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			mUrl = url;
			Task.Run(async () =>
			{
				try
				{
					System.Uri uri = new System.Uri(url);
					if (uri.IsFile)
					{
						mBytes = await System.IO.File.ReadAllBytesAsync(uri.LocalPath);
					}
					else
					{
						await Send(uri, form);
					}
				}
				catch (System.Exception e)
				{
					mError = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				mDone = true;
			});
		}

		private async Task Send(System.Uri uri, WWWForm form)
		{
			HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
			if (form != null)
			{
				request.Content = new FormUrlEncodedContent(form.Fields);
			}
			using (HttpResponseMessage response = await mClient.SendAsync(request))
			{
				mBytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
				{
					mError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
		}

		public bool isDone { get { return mDone; } }

		// Null while running and after a successful request.
		public string error { get { return mDone ? mError : null; } }

		public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		// The downloaded image as a placeholder texture named after the URL.
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(0, 0);
				tex.name = mUrl;
				tex.LoadImage(bytes);
				return tex;
			}
		}
	}
}
