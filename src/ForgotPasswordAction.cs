using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks the platform to send a password reset to the e-mail.
	/// </summary>
	public class ForgotPasswordAction : AccountFormActionBase<AppForgotPasswordRequest>
	{
		public ForgotPasswordAction(AppForgotPasswordRequest request, Action<AppForgotPasswordRequest> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "ForgotPassword"; }
		}
	}
}
