using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks the captcha typed into a sign-up or forgot-password request against the session's
	/// captcha, and writes the outcome into that request the way its form reads it.
	/// </summary>
	public class ValidateCaptchaAction : PlatformRequestActionBase<ICaptchaValidateEnabled>
	{
		public ValidateCaptchaAction(ICaptchaValidateEnabled request, Action<ICaptchaValidateEnabled> callback, IPlatformConnection connection)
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
			get { return "ValidateCaptcha"; }
		}

		protected override bool IsDerivedValid
		{
			get { return Captcha != null; }
		}

		private string Captcha
		{
			get
			{
				AppForgotPasswordRequest forgot = Request as AppForgotPasswordRequest;
				if (forgot != null)
					return forgot.Captcha;
				AppCreateAccountRequestData create = Request as AppCreateAccountRequestData;
				if (create != null)
					return create.Captcha;
				return null;
			}
		}

		protected override IDictionary<string, string> PostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["captcha"] = Captcha ?? string.Empty;
			return fields;
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			string message = MessageOf(response, errors);
			LitJson.JsonData fieldErrors = response != null && errors != null ? response.StructuredErrors : null;
			AppForgotPasswordRequest forgot = Request as AppForgotPasswordRequest;
			if (forgot != null)
			{
				forgot.HasErrors = errors != null;
				forgot.Message = message;
				forgot.Errors = fieldErrors;
				return;
			}
			AppCreateAccountRequestData create = Request as AppCreateAccountRequestData;
			if (create != null)
			{
				create.HasError = errors != null;
				create.Message = message;
				create.Errors = fieldErrors;
			}
		}
	}
}
