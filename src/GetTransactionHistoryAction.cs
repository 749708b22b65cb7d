/*
 * Builds the banking TransactionHistory request from the filter held in the request object and
 * writes the parsed reply back onto that same object. Dates go out as invariant year-month-day
 * text, and the result lands in either Transactions or Errors.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches the customer's deposits and withdrawals for the filter of the request; the records
	/// go into its Transactions, a failure into its Errors.
	/// </summary>
	public class GetTransactionHistoryAction : PlatformRequestActionBase<AppTransactionHistoryData>
	{
		public GetTransactionHistoryAction(AppTransactionHistoryData request, Action<AppTransactionHistoryData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		public override string ActionName
		{
			get { return "TransactionHistory"; }
		}

		protected override IDictionary<string, string> PostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["from"] = FormatDate(Request.From);
			fields["to"] = FormatDate(Request.To);
			fields["type"] = Request.TransactionType ?? string.Empty;
			return fields;
		}

		private static string FormatDate(DateTime? date)
		{
			// A missing date is sent as an empty field rather than left out, so from, to and type
			// are always posted; the invariant culture keeps the digits and order independent of
			// the device settings.
			if (!date.HasValue)
				return string.Empty;
			return date.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			// On a server or network error the records are cleared, so no earlier list remains
			// beside the error text.
			if (errors != null)
			{
				Request.Errors = errors;
				Request.Transactions = null;
				return;
			}
			AppTransactionHistoryData[] records = response != null ? PlatformJsonParser.ToObject<AppTransactionHistoryData[]>(response.data) : null;
			// A missing response, or data that does not parse as an array, counts as a failure;
			// unlike the error branch it leaves any earlier Transactions in place.
			if (records == null)
			{
				Request.Errors = HttpEnabledConnection.OperationFailed;
				return;
			}
			Request.Errors = null;
			Request.Transactions = records;
		}
	}
}
