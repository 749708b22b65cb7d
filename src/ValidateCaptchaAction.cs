using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks only the captcha of a sign-up or forgot-password form against the session's captcha;
	/// the outcome goes into that form's reply.
	/// </summary>
	public class ValidateCaptchaAction : AccountFormActionBase<ICaptchaValidateEnabled>
	{
		public ValidateCaptchaAction(ICaptchaValidateEnabled request, Action<ICaptchaValidateEnabled> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "ValidateCaptcha"; }
		}

		protected override IDictionary<string, string> PostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["captcha"] = Request.Captcha ?? string.Empty;
			return fields;
		}
	}
}
