using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Deposits with a stored card. Field errors (fundId, CVV2/PIN, amount) go into Errors; a message-only
	/// failure leaves Errors null so the form shows Message. The new balance arrives on the streamer.
	/// </summary>
	public class DepositeAction : PlatformRequestActionBase<AppDepositeRequestData>
	{
		public DepositeAction(AppDepositeRequestData request, Action<AppDepositeRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		public override string ActionName
		{
			get { return "Deposit"; }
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
			Request.Errors = response != null && errors != null ? response.StructuredErrors : null;
		}
	}
}
