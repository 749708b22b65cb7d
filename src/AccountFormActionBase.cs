using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An account form. A form with a captcha goes out before any login, on the session its
	/// captcha was issued for.
	/// </summary>
	public abstract class AccountFormActionBase<TRequest> : FormRequestActionBase<TRequest> where TRequest : class, IFormRequest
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
	}
}
