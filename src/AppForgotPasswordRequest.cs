using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Forgot-password request: the e-mail and the captcha typed for the session's captcha, with
	/// the address the reset link should lead to. The reply sets HasErrors, Message, and Errors
	/// (an object of post field name to an array of messages: "email", "captcha").
	/// </summary>
	public class AppForgotPasswordRequest : AppFormRequestData, ICaptchaValidateEnabled
	{
		public AppForgotPasswordRequest(string email, string captcha, string url)
		{
			Email = email;
			Captcha = captcha;
			Url = url;
		}

		public string Email
		{
			get; private set;
		}

		public string Captcha
		{
			get; private set;
		}

		public string Url
		{
			get; private set;
		}

		public bool HasErrors
		{
			get { return HasError; }
		}

		/// <summary>
		/// The post fields, named as the reply's error keys.
		/// </summary>
		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["email"] = Email ?? string.Empty;
			fields["captcha"] = Captcha ?? string.Empty;
			if (!string.IsNullOrEmpty(Url))
			{
				fields["url"] = Url;
			}
			return fields;
		}
	}
}
