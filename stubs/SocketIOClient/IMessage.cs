// Stand-in for the socket.io client library: a message received on the socket.
namespace SocketIOClient
{
	public interface IMessage
	{
		string Event { get; }

		string MessageText { get; }

		JsonEncodedEventMessage Json { get; }
	}
}
