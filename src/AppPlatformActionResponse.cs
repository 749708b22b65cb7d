using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// The reply of a form request: a message for the user, the errors (one text, or an object of
	/// post field name to messages) and the reply's data, kept as JSON for the action to read.
	/// </summary>
	public class AppPlatformActionResponse : IJsonParsable
	{
		public AppPlatformActionResponse()
		{
		}

		public string message
		{
			get; private set;
		}

		public JsonData errors
		{
			get; private set;
		}

		public JsonData data
		{
			get; private set;
		}

		/// <summary>
		/// The errors when they are an object or a list, else null (a single text is the message).
		/// </summary>
		public JsonData StructuredErrors
		{
			get
			{
				if (errors != null && (errors.IsObject || errors.IsArray))
					return errors;
				return null;
			}
		}
	}
}
