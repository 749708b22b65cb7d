using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Opens a new account from the sign-up form. On success the reply's message is shown and the
	/// new customer is logged in with the e-mail and password just chosen, which closes the form
	/// through OnLoggedIn.
	/// </summary>
	public class CreateAccountAction : AccountFormActionBase<AppCreateAccountRequestData>
	{
		private PrivotiaApplicationBase mApp;

		public CreateAccountAction(AppCreateAccountRequestData request, Action<AppCreateAccountRequestData> callback, PrivotiaApplicationBase app, IPlatformConnection connection)
			: base(request, callback, connection)
		{
			mApp = app;
		}

		public override string ActionName
		{
			get { return "CreateAccount"; }
		}

		public override void OnDone()
		{
			if (Request.HasError)
				return;
			if (mApp != null && mApp.Model != null && !string.IsNullOrEmpty(Request.Message))
				mApp.Model.ShowNotification("ok", Request.Message);
			if (!Connection.IsLoggedIn)
			{
				Dictionary<string, string> login = new Dictionary<string, string>();
				login.Add("email", Request.Email);
				login.Add("password", Request.Password);
				Connection.Login(login);
			}
		}
	}
}
