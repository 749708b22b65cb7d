using System.Collections.Generic;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// A form an account action posts and fills with the reply.
	/// </summary>
	public interface IFormRequest
	{
		/// <summary>
		/// The post fields, named as the reply's error keys.
		/// </summary>
		IDictionary<string, string> GetPostFields();

		/// <summary>
		/// Takes the reply: whether it failed, its message, and its field errors (an object of post
		/// field name to an array of messages; null on success).
		/// </summary>
		void SetReply(bool hasError, string message, JsonData errors);
	}
}
