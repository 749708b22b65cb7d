using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Changes the password. Field errors (oldPassword, password, repeatPassword) go into Errors; a
	/// success or a message-only failure leaves Errors null and the text in Message.
	/// </summary>
	public class ChangePasswordAction : AccountFormActionBase<AppChangePasswordRequestData>
	{
		public ChangePasswordAction(AppChangePasswordRequestData request, Action<AppChangePasswordRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "ChangePassword"; }
		}

		protected override bool RefreshesCustomerData
		{
			get { return true; }
		}
	}
}
