using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Posts an account form and writes the reply into it. A form with a captcha goes out before
	/// any login, on the session its captcha was issued for.
	/// </summary>
	public abstract class AccountFormActionBase<TRequest> : PlatformRequestActionBase<TRequest> where TRequest : class, IFormRequest
	{
		protected AccountFormActionBase(TRequest request, Action<TRequest> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override bool RequiresLogin
		{
			get { return !(Request is ICaptchaValidateEnabled); }
		}

		public override string PlatformName
		{
			get { return "account"; }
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
