// Stand-in for the socket.io client library: an event message as this stand-in's wire protocol
// carries it, one JSON text frame {"name":"<event>","args":[...]}.
using LitJson;

namespace SocketIOClient
{
	public class EventMessage : IMessage
	{
		public string Event { get; private set; }

		public string MessageText { get; private set; }

		public JsonEncodedEventMessage Json { get; private set; }

		/// <summary>
		/// A frame that is not a JSON event keeps its text and has no event name and no arguments.
		/// </summary>
		public static EventMessage Parse(string text)
		{
			EventMessage message = new EventMessage();
			message.MessageText = text;
			message.Json = new JsonEncodedEventMessage();
			message.Json.args = new object[0];
			try
			{
				JsonData data = JsonMapper.ToObject(text);
				if (data.IsObject && data.ContainsKey("name") && data["name"].IsString)
				{
					message.Event = (string)data["name"];
					if (data.ContainsKey("args") && data["args"].IsArray)
					{
						object[] args = new object[data["args"].Count];
						for (int i = 0; i < args.Length; i++)
							args[i] = data["args"][i];
						message.Json.args = args;
					}
				}
			}
			catch (JsonException)
			{
			}
			return message;
		}
	}
}
