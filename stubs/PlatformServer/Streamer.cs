// Stand-in for the trading platform's rate streamer (a socket.io server): one WebSocket per client;
// a text frame {"name":"add"|"remove","args":[[feed ids]]} subscribes or unsubscribes, and every
// second (and right after an "add") the server sends {"name":"update","args":[{feed id: payload}]}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace PlatformServer
{
	public class Streamer
	{
		class Subscriber
		{
			public WebSocket Socket;
			public HashSet<string> Feeds = new HashSet<string>();
			public SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);
		}

		Platform mPlatform;
		List<Subscriber> mSubscribers = new List<Subscriber>();

		public Streamer(Platform platform)
		{
			mPlatform = platform;
		}

		/// <summary>Serves one client until it closes the socket.</summary>
		public async Task Serve(WebSocket socket, CancellationToken token)
		{
			Subscriber subscriber = new Subscriber();
			subscriber.Socket = socket;
			lock (mSubscribers)
				mSubscribers.Add(subscriber);
			try
			{
				byte[] buffer = new byte[8192];
				StringBuilder text = new StringBuilder();
				while (socket.State == WebSocketState.Open && !token.IsCancellationRequested)
				{
					WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
					if (result.MessageType == WebSocketMessageType.Close)
					{
						await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
						break;
					}
					text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
					if (!result.EndOfMessage)
						continue;
					string frame = text.ToString();
					text.Clear();
					List<string> added = Receive(subscriber, frame);
					if (added.Count > 0)
						await Send(subscriber, added);
				}
			}
			catch (Exception e) when (e is WebSocketException || e is OperationCanceledException)
			{
			}
			finally
			{
				lock (mSubscribers)
					mSubscribers.Remove(subscriber);
			}
		}

		/// <summary>Applies an "add" or "remove" frame; returns the ids it added.</summary>
		List<string> Receive(Subscriber subscriber, string frame)
		{
			List<string> added = new List<string>();
			JsonNode message;
			try
			{
				// This stub reads each text frame as a bare JSON object; it has no socket.io
				// handshake, heartbeat or packet-type prefix, all of which a socket.io server uses
				// on every connection.
				message = JsonNode.Parse(frame);
			}
			catch (Exception)
			{
				Console.WriteLine("streamer: frame is not JSON: " + frame);
				return added;
			}
			string name = (string)message["name"];
			List<string> ids = new List<string>();
			JsonArray args = message["args"] as JsonArray;
			if (args != null)
			{
				foreach (JsonNode arg in args)
				{
					if (arg is JsonArray)
						ids.AddRange(arg.AsArray().Select(id => (string)id));
					else if (arg != null)
						ids.Add((string)arg);
				}
			}
			lock (subscriber.Feeds)
			{
				foreach (string id in ids.Where(i => i != null))
				{
					if (name == "add" && subscriber.Feeds.Add(id))
						added.Add(id);
					else if (name == "remove")
						subscriber.Feeds.Remove(id);
				}
			}
			return added;
		}

		async Task Send(Subscriber subscriber, IEnumerable<string> feeds)
		{
			JsonObject update = mPlatform.StreamUpdate(feeds);
			if (update.Count == 0)
				return;
			JsonObject message = new JsonObject();
			message["name"] = "update";
			message["args"] = new JsonArray(update);
			byte[] bytes = Encoding.UTF8.GetBytes(message.ToJsonString());
			await subscriber.SendLock.WaitAsync();
			try
			{
				if (subscriber.Socket.State == WebSocketState.Open)
					await subscriber.Socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None);
			}
			catch (Exception e) when (e is WebSocketException || e is ObjectDisposedException)
			{
			}
			finally
			{
				subscriber.SendLock.Release();
			}
		}

		/// <summary>Sends every client the current values of its feeds.</summary>
		public void Push()
		{
			List<Subscriber> subscribers;
			lock (mSubscribers)
				subscribers = mSubscribers.ToList();
			foreach (Subscriber subscriber in subscribers)
			{
				List<string> feeds;
				lock (subscriber.Feeds)
					feeds = subscriber.Feeds.ToList();
				if (feeds.Count > 0)
					Send(subscriber, feeds).Wait();
			}
		}

		/// <summary>Closes every client's socket.</summary>
		public void CloseAll()
		{
			List<Subscriber> subscribers;
			lock (mSubscribers)
				subscribers = mSubscribers.ToList();
			foreach (Subscriber subscriber in subscribers)
			{
				try
				{
					subscriber.Socket.Abort();
				}
				catch (Exception)
				{
				}
			}
		}
	}
}
