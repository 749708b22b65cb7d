using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks the platform to send a password reset to the e-mail. It goes out before any login, on
	/// the session the captcha was issued for.
	/// </summary>
	public class ForgotPasswordAction : PlatformRequestActionBase<AppForgotPasswordRequest>
	{
		public ForgotPasswordAction(AppForgotPasswordRequest request, Action<AppForgotPasswordRequest> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override bool RequiresLogin
		{
			get { return false; }
		}

		public override string PlatformName
		{
			get { return "account"; }
		}

		public override string ActionName
		{
			get { return "ForgotPassword"; }
		}

		protected override IDictionary<string, string> PostFields()
		{
			return Request.GetPostFields();
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			Request.HasErrors = errors != null;
			Request.Message = MessageOf(response, errors);
			Request.Errors = response != null && errors != null ? response.StructuredErrors : null;
		}
	}
}
