/*
 * Builds the banking TransactionRecipt request for one transaction id and type. It stores the
 * reply's JSON object as it is in Recipt, or an error text in Errors.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches the receipt of one transaction: an object of caption to value goes into Recipt, a
	/// failure (or a reply without a receipt) into Errors.
	/// </summary>
	public class GetTransactionReciptAction : PlatformRequestActionBase<AppTransactionReciptData>
	{
		public GetTransactionReciptAction(PrivotiaApplicationBase app, AppTransactionReciptData request, Action<AppTransactionReciptData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		public override string ActionName
		{
			get { return "TransactionRecipt"; }
		}

		protected override bool IsDerivedValid
		{
			// PostFields reads TransactionId.Value, which throws without a value, so a request
			// without an id is rejected here.
			get { return Request != null && Request.TransactionId.HasValue; }
		}

		protected override IDictionary<string, string> PostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["transactionId"] = Request.TransactionId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
			fields["type"] = Request.Type ?? string.Empty;
			return fields;
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			if (errors != null)
			{
				Request.Errors = errors;
				return;
			}
			// Only a JSON object is accepted; an array, a scalar or absent data becomes
			// errorOperationFailed. Neither failure path touches Recipt, so an earlier receipt
			// stays.
			if (response == null || response.data == null || !response.data.IsObject)
			{
				Request.Errors = HttpEnabledConnection.OperationFailed;
				return;
			}
			Request.Errors = null;
			Request.Recipt = response.data;
		}
	}
}
