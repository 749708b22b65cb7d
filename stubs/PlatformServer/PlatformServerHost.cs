// Stand-in for the trading platform's servers: the HTTP side on 127.0.0.1 (API, captcha and skin
// images, price history, exception log, news feeds, terms page) and the streamer's WebSocket, with
// the one-second clock that moves the rates, settles positions and pushes the stream.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Security;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace PlatformServer
{
	public class PlatformServerHost : IDisposable
	{
		HttpListener mListener;
		CancellationTokenSource mStop = new CancellationTokenSource();
		Thread mClock;
		Streamer mStreamer;

		public PlatformServerHost(int port)
		{
			BaseUrl = "http://127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture);
			Platform = new Platform();
			mStreamer = new Streamer(Platform);
			mListener = new HttpListener();
			mListener.Prefixes.Add(BaseUrl + "/");
		}

		/// <summary>http://127.0.0.1:&lt;port&gt;, the API base of the init reply.</summary>
		public string BaseUrl { get; private set; }

		/// <summary>The address of the init request (the program's PlatformApiEntry).</summary>
		public string InitUrl
		{
			get { return BaseUrl + "/api/init"; }
		}

		/// <summary>The price history service (the program's PriceHistoryUrl).</summary>
		public string HistoryUrl
		{
			get { return BaseUrl + "/history/Api"; }
		}

		/// <summary>The exception log (the program's ExceptionLogUrl).</summary>
		public string ExceptionLogUrl
		{
			get { return BaseUrl + "/exceptionLog"; }
		}

		public Platform Platform { get; private set; }

		public void Start()
		{
			mListener.Start();
			Task.Run(() => AcceptLoop());
			mClock = new Thread(ClockLoop);
			mClock.IsBackground = true;
			mClock.Start();
		}

		void ClockLoop()
		{
			while (!mStop.IsCancellationRequested)
			{
				try
				{
					Platform.Tick();
					mStreamer.Push();
				}
				catch (Exception e)
				{
					Console.WriteLine("clock: " + e);
				}
				mStop.Token.WaitHandle.WaitOne(1000 - DateTime.UtcNow.Millisecond);
			}
		}

		async Task AcceptLoop()
		{
			while (!mStop.IsCancellationRequested)
			{
				HttpListenerContext context;
				try
				{
					context = await mListener.GetContextAsync();
				}
				catch (Exception) when (mStop.IsCancellationRequested)
				{
					return;
				}
				catch (HttpListenerException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				_ = Task.Run(() => Serve(context));
			}
		}

		async Task Serve(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			try
			{
				if (path == "/streamer")
				{
					if (!context.Request.IsWebSocketRequest)
					{
						Reply(context, 400, "text/plain", Encoding.UTF8.GetBytes("WebSocket only"));
						return;
					}
					HttpListenerWebSocketContext socket = await context.AcceptWebSocketAsync(null);
					await mStreamer.Serve(socket.WebSocket, mStop.Token);
					return;
				}
				Dictionary<string, string> form = ReadForm(context.Request);
				if (path == "/api/init")
					Json(context, Platform.Init(form, BaseUrl));
				else if (path.StartsWith("/api/", StringComparison.Ordinal) && Platform.Actions.Contains(path.Substring(5)))
					Json(context, Platform.Handle(path.Substring(5), form));
				else if (path == "/captcha")
					Captcha(context, form);
				else if (path.StartsWith("/skin/", StringComparison.Ordinal))
					Skin(context, path);
				else if (path == "/history/Api")
					History(context, form);
				else if (path == "/exceptionLog")
					ExceptionLog(context, form);
				else if (path.StartsWith("/news/", StringComparison.Ordinal) && path.EndsWith(".rss", StringComparison.Ordinal))
					News(context, path.Substring(6, path.Length - 10));
				else if (path.StartsWith("/legal/terms_", StringComparison.Ordinal) && path.EndsWith(".html", StringComparison.Ordinal))
					Html(context, Platform.TermsPage(path.Substring(13, path.Length - 18)));
				else
					Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
			}
			catch (Exception e)
			{
				Console.WriteLine(context.Request.HttpMethod + " " + path + ": " + e);
				try
				{
					Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>The query string's fields, overlaid by an urlencoded body's.</summary>
		static Dictionary<string, string> ReadForm(HttpListenerRequest request)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			Add(form, HttpUtility.ParseQueryString(request.Url.Query));
			if (request.HasEntityBody)
			{
				string body;
				using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					body = reader.ReadToEnd();
				Add(form, HttpUtility.ParseQueryString(body));
			}
			return form;
		}

		static void Add(Dictionary<string, string> form, NameValueCollection fields)
		{
			foreach (string key in fields.AllKeys)
			{
				if (key != null)
					form[key] = fields[key];
			}
		}

		static void Reply(HttpListenerContext context, int status, string type, byte[] body)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = body.Length;
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.OutputStream.Close();
		}

		static readonly JsonSerializerOptions JsonText = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		static void Json(HttpListenerContext context, JsonNode reply)
		{
			Reply(context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(reply.ToJsonString(JsonText)));
		}

		static void Html(HttpListenerContext context, string page)
		{
			Reply(context, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(page));
		}

		/// <summary>A new captcha code for the session (printed on the console) and its blank image.</summary>
		void Captcha(HttpListenerContext context, Dictionary<string, string> form)
		{
			string sessionId;
			form.TryGetValue("sessionId", out sessionId);
			if (Platform.IssueCaptcha(sessionId) == null)
			{
				Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("unknown session"));
				return;
			}
			Reply(context, 200, "image/png", BlankPng.Create(120, 40));
		}

		/// <summary>Skin images: /skin/&lt;skin&gt;/language_flags/&lt;lang&gt;.png and /skin/&lt;skin&gt;/asset_flags/&lt;assetId&gt;.png, blank.</summary>
		void Skin(HttpListenerContext context, string path)
		{
			string[] parts = path.Split('/');
			if (parts.Length == 5 && parts[4].EndsWith(".png", StringComparison.Ordinal)
				&& Platform.HasSkinImage(parts[2], parts[3], parts[4].Substring(0, parts[4].Length - 4)))
				Reply(context, 200, "image/png", BlankPng.Create(32, 32));
			else
				Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no such image"));
		}

		/// <summary>
		/// The price history service: MODULE=AssetLog, COMMAND=view, FILTER[assetId] and
		/// FILTER[lastUpdated] (yyyy-MM-dd HH:mm:ss, UTC) give the asset's rates after that time as
		/// &lt;AssetLog&gt;&lt;dataN&gt;&lt;rate/&gt;&lt;lastUpdated/&gt;&lt;/dataN&gt;...
		/// </summary>
		void History(HttpListenerContext context, Dictionary<string, string> form)
		{
			string module;
			string command;
			string assetText;
			string timeText;
			form.TryGetValue("MODULE", out module);
			form.TryGetValue("COMMAND", out command);
			form.TryGetValue("FILTER[assetId]", out assetText);
			form.TryGetValue("FILTER[lastUpdated]", out timeText);
			int assetId;
			DateTime after;
			List<Market.RatePoint> points = null;
			string error = null;
			if (module != "AssetLog" || command != "view")
				error = "unknown module or command";
			else if (!int.TryParse(assetText, NumberStyles.None, CultureInfo.InvariantCulture, out assetId))
				error = "FILTER[assetId] missing";
			else if (!DateTime.TryParseExact(timeText, Platform.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out after)
				&& !DateTime.TryParseExact(timeText, Platform.DateFormat, CultureInfo.CurrentCulture, DateTimeStyles.None, out after))
				error = "FILTER[lastUpdated] missing";
			else if ((points = Platform.History(assetId, after)) == null)
				error = "unknown asset";
			StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<response>");
			if (error != null)
				xml.Append("<error>").Append(SecurityElement.Escape(error)).Append("</error>");
			else
			{
				xml.Append("<AssetLog>");
				for (int i = 0; i < points.Count; i++)
				{
					xml.Append("<data").Append(i).Append("><rate>").Append(points[i].Rate.ToString(CultureInfo.InvariantCulture))
						.Append("</rate><lastUpdated>").Append(Platform.FormatDate(points[i].Time))
						.Append("</lastUpdated></data").Append(i).Append('>');
				}
				xml.Append("</AssetLog>");
			}
			xml.Append("</response>");
			Reply(context, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(xml.ToString()));
		}

		/// <summary>The exception log: every report is printed on the console.</summary>
		void ExceptionLog(HttpListenerContext context, Dictionary<string, string> form)
		{
			Console.WriteLine("exception report: " + string.Join(", ", form.Select(f => f.Key + "=" + f.Value)));
			Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
		}

		void News(HttpListenerContext context, string feedId)
		{
			string rss = Platform.NewsFeed(feedId);
			if (rss == null)
				Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no such feed"));
			else
				Reply(context, 200, "application/rss+xml; charset=utf-8", Encoding.UTF8.GetBytes(rss));
		}

		public void Dispose()
		{
			mStop.Cancel();
			mStreamer.CloseAll();
			try
			{
				mListener.Close();
			}
			catch (Exception)
			{
			}
		}
	}
}
