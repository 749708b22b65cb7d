// Stand-in for UnityEngine.WWW: a real HTTP request (GET, or POST of a form) run in the background.
// A coroutine that yields it resumes once isDone.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : System.IDisposable
	{
		private static readonly HttpClient mClient = new HttpClient();

		private readonly string mUrl;
		private volatile bool mDone;
		private string mError;
		private byte[] mBytes;
		private Dictionary<string, string> mResponseHeaders = new Dictionary<string, string>();

		public WWW(string url)
			: this(url, (WWWForm)null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			mUrl = url;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
			}
			catch (System.Exception e)
			{
				mError = e.Message;
				mBytes = new byte[0];
				mDone = true;
				return;
			}
			if (form != null)
			{
				request.Content = new FormUrlEncodedContent(form.Fields);
			}
			Task.Run(() => Run(request));
		}

		private async Task Run(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await mClient.SendAsync(request))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync();
					var headers = new Dictionary<string, string>();
					foreach (var h in response.Headers)
					{
						headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					}
					foreach (var h in response.Content.Headers)
					{
						headers[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
					}
					mResponseHeaders = headers;
					mBytes = body;
					if (!response.IsSuccessStatusCode)
					{
						mError = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (System.Exception e)
			{
				mError = e.InnerException != null ? e.InnerException.Message : e.Message;
				mBytes = new byte[0];
			}
			finally
			{
				request.Dispose();
				mDone = true;
			}
		}

		public string url { get { return mUrl; } }

		public bool isDone { get { return mDone; } }

		public float progress { get { return mDone ? 1f : 0f; } }

		// Null while running and after a successful request.
		public string error { get { return mDone ? mError : null; } }

		public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }

		public string text
		{
			get { return mDone && mBytes != null ? System.Text.Encoding.UTF8.GetString(mBytes) : ""; }
		}

		public Dictionary<string, string> responseHeaders { get { return mResponseHeaders; } }

		// The downloaded image as a placeholder texture named after the URL.
		public Texture2D texture
		{
			get
			{
				Texture2D tex = new Texture2D(1, 1);
				tex.name = mUrl;
				tex.LoadImage(bytes);
				return tex;
			}
		}

		public void Dispose()
		{
		}
	}
}
