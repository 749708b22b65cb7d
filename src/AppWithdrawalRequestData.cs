using System.Collections.Generic;
using System.Globalization;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// Withdrawal request of an amount by the configured payment method. The reply sets HasError,
	/// Message, and FieldErrors (an object of post field name to an array of messages: "amount").
	/// </summary>
	public class AppWithdrawalRequestData : AppFormRequestData
	{
		public AppWithdrawalRequestData(decimal amount, string paymentMethod)
		{
			Amount = amount;
			PaymentMethod = paymentMethod;
		}

		public decimal Amount { get; private set; }

		public string PaymentMethod { get; private set; }

		/// <summary>
		/// The reply's field errors (the form's Errors).
		/// </summary>
		public JsonData FieldErrors
		{
			get { return Errors; }
			set { Errors = value; }
		}

		/// <summary>
		/// The post fields, named as the reply's error keys; the amount with two decimals.
		/// </summary>
		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["amount"] = Amount.ToString("0.00", CultureInfo.InvariantCulture);
			if (!string.IsNullOrEmpty(PaymentMethod))
			{
				fields["paymentMethod"] = PaymentMethod;
			}
			return fields;
		}
	}
}
