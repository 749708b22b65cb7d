using System.Collections.Generic;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Deposit with a saved card. The reply sets HasError, Message, and Errors (an object of post
	/// field name to an array of messages: "fundId", "CVV2/PIN", "amount").
	/// </summary>
	public class AppDepositeRequestData : AppFormRequestData
	{
		public AppDepositeRequestData(int fundId, string cvv, decimal amount)
		{
			FundId = fundId;
			CVV = cvv;
			Amount = amount;
		}

		public int FundId { get; private set; }

		public string CVV { get; private set; }

		public decimal Amount { get; private set; }

		/// <summary>
		/// The post fields, named as the reply's error keys; the amount with two decimals.
		/// </summary>
		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["fundId"] = FundId.ToString(CultureInfo.InvariantCulture);
			fields["CVV2/PIN"] = CVV ?? string.Empty;
			fields["amount"] = Amount.ToString("0.00", CultureInfo.InvariantCulture);
			return fields;
		}
	}
}
