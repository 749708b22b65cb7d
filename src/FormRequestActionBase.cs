using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Posts a form's fields and hands the reply to the form: whether it failed, its message, and
	/// its field errors (null on success).
	/// </summary>
	public abstract class FormRequestActionBase<TRequest> : PlatformRequestActionBase<TRequest> where TRequest : class, IFormRequest
	{
		protected FormRequestActionBase(TRequest request, Action<TRequest> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		protected override IDictionary<string, string> PostFields()
		{
			return Request.GetPostFields();
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			Request.SetReply(errors != null, MessageOf(response, errors), response != null && errors != null ? response.StructuredErrors : null);
		}
	}
}
