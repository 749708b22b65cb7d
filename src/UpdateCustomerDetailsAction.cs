using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Updates the customer's personal details. The error is one text; on success the customer data
	/// is reloaded before the callback, so the details form shows the new values.
	/// </summary>
	public class UpdateCustomerDetailsAction : PlatformRequestActionBase<AppCustomerDetailsDataRequest>
	{
		public UpdateCustomerDetailsAction(AppCustomerDetailsDataRequest request, Action<AppCustomerDetailsDataRequest> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "account"; }
		}

		public override string ActionName
		{
			get { return "UpdateCustomerDetails"; }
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
			Request.IsSucceful = errors == null;
			Request.Errors = errors;
		}
	}
}
