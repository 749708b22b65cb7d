// Stand-in for the socket.io client library: the JSON body of an event, its arguments as LitJson JsonData.
namespace SocketIOClient
{
	public class JsonEncodedEventMessage
	{
		public object[] args { get; set; }
	}
}
