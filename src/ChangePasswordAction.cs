using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Changes the password. Field errors (oldPassword, password, repeatPassword) go into Errors; a
	/// success or a message-only failure leaves Errors null and the text in Message.
	/// </summary>
	public class ChangePasswordAction : PlatformRequestActionBase<AppChangePasswordRequestData>
	{
		public ChangePasswordAction(AppChangePasswordRequestData request, Action<AppChangePasswordRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "account"; }
		}

		public override string ActionName
		{
			get { return "ChangePassword"; }
		}

		protected override bool RefreshesCustomerData
		{
			get { return true; }
		}

		protected override IDictionary<string, string> PostFields()
		{
			return Request.GetPostFields();
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			Request.Message = MessageOf(response, errors);
			Request.Errors = response != null && errors != null ? response.StructuredErrors : null;
		}
	}
}
