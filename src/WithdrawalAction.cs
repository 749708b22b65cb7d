using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks for a withdrawal of the amount; the amount's field errors go into FieldErrors.
	/// </summary>
	public class WithdrawalAction : PlatformRequestActionBase<AppWithdrawalRequestData>
	{
		public WithdrawalAction(AppWithdrawalRequestData request, Action<AppWithdrawalRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		public override string ActionName
		{
			get { return "Withdrawal"; }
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
			Request.HasError = errors != null;
			Request.Message = MessageOf(response, errors);
			Request.FieldErrors = response != null && errors != null ? response.StructuredErrors : null;
		}
	}
}
