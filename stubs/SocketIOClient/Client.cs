// Stand-in for the socket.io client library (its Client class) that GameStreamingAssetManager uses.
// Wire protocol of this stand-in: one WebSocket; every text frame is one JSON event
// {"name":"<event>","args":[...]}. Events from the network thread are queued and raised in Update()
// on the caller's thread.
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;

namespace SocketIOClient
{
	public class Client : IDisposable
	{
		Uri mUri;
		ClientWebSocket mSocket;
		CancellationTokenSource mCancel;
		Queue<Action> mPending = new Queue<Action>();
		object mLock = new object();
		Task mSendChain = Task.CompletedTask;
		bool mClosed;

		public event EventHandler Opened;
		public event EventHandler SocketConnectionClosed;
		public event EventHandler<MessageEventArgs> Message;
		public event EventHandler<AssemblyCSharp.ErrorEventArgs> Error;

		/// <summary>
		/// An http(s) address is taken as the ws(s) address of the same host and path.
		/// </summary>
		public Client(string url)
		{
			UriBuilder builder = new UriBuilder(url);
			if (builder.Scheme == "http")
				builder.Scheme = "ws";
			else if (builder.Scheme == "https")
				builder.Scheme = "wss";
			mUri = builder.Uri;
		}

		public bool IsConnected
		{
			get
			{
				ClientWebSocket socket = mSocket;
				return !mClosed && socket != null && socket.State == WebSocketState.Open;
			}
		}

		public void Connect()
		{
			mClosed = false;
			mSocket = new ClientWebSocket();
			mCancel = new CancellationTokenSource();
			ClientWebSocket socket = mSocket;
			CancellationToken token = mCancel.Token;
			Task.Run(() => Run(socket, token));
		}

		async Task Run(ClientWebSocket socket, CancellationToken token)
		{
			try
			{
				await socket.ConnectAsync(mUri, token);
				Enqueue(() => Raise(Opened));
				byte[] buffer = new byte[8192];
				StringBuilder text = new StringBuilder();
				while (!token.IsCancellationRequested)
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
					EventMessage message = EventMessage.Parse(frame);
					Enqueue(() =>
					{
						if (Message != null)
							Message(this, new MessageEventArgs(message));
					});
				}
				Enqueue(() => Raise(SocketConnectionClosed));
			}
			catch (Exception e)
			{
				if (token.IsCancellationRequested)
					return;
				Enqueue(() =>
				{
					if (Error != null)
						Error(this, new AssemblyCSharp.ErrorEventArgs(e.GetType().Name + ": " + e.Message));
				});
			}
		}

		void Raise(EventHandler handler)
		{
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		void Enqueue(Action action)
		{
			lock (mLock)
			{
				if (!mClosed)
					mPending.Enqueue(action);
			}
		}

		/// <summary>
		/// Raises the events that arrived since the last call, on the calling thread.
		/// </summary>
		public void Update()
		{
			while (true)
			{
				Action next;
				lock (mLock)
				{
					if (mPending.Count == 0)
						return;
					next = mPending.Dequeue();
				}
				next();
			}
		}

		/// <summary>
		/// Sends {"name":eventName,"args":[payload]}; sends are kept in call order.
		/// </summary>
		public void Emit(string eventName, object payload)
		{
			ClientWebSocket socket = mSocket;
			if (!IsConnected)
				return;
			JsonWriter writer = new JsonWriter();
			writer.WriteObjectStart();
			writer.WritePropertyName("name");
			writer.Write(eventName);
			writer.WritePropertyName("args");
			writer.WriteArrayStart();
			JsonMapper.ToJson(payload, writer);
			writer.WriteArrayEnd();
			writer.WriteObjectEnd();
			byte[] bytes = Encoding.UTF8.GetBytes(writer.ToString());
			lock (mLock)
			{
				mSendChain = mSendChain.ContinueWith(t => socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait()).ContinueWith(t => { Exception ignored = t.Exception; });
			}
		}

		/// <summary>
		/// Stops the connection; events not yet raised are dropped.
		/// </summary>
		public void Close()
		{
			ClientWebSocket socket = mSocket;
			lock (mLock)
			{
				mClosed = true;
				mPending.Clear();
			}
			if (socket == null)
				return;
			if (socket.State == WebSocketState.Open)
			{
				try
				{
					socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None).Wait(1000);
				}
				catch
				{
				}
			}
			if (mCancel != null)
				mCancel.Cancel();
		}

		public void Dispose()
		{
			Close();
			if (mSocket != null)
			{
				mSocket.Dispose();
				mSocket = null;
			}
		}
	}
}
