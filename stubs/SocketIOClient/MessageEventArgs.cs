// Stand-in for the socket.io client library: the arguments of the Client.Message event.
using System;

namespace SocketIOClient
{
	public class MessageEventArgs : EventArgs
	{
		public MessageEventArgs(IMessage message)
		{
			Message = message;
		}

		public IMessage Message
		{
			get;
			private set;
		}
	}
}
