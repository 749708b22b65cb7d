using System.Collections.Generic;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// A form and the platform's reply to it.
	/// </summary>
	public abstract class AppFormRequestData : IFormRequest
	{
		public bool HasError { get; set; }

		public string Message { get; set; }

		public JsonData Errors { get; set; }

		public abstract IDictionary<string, string> GetPostFields();

		public void SetReply(bool hasError, string message, JsonData errors)
		{
			HasError = hasError;
			Message = message;
			Errors = errors;
		}
	}
}
