using System.Collections.Generic;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Removal of a saved card. The reply sets HasErrors and Message.
	/// </summary>
	public class AppDeleteCreditCardRequestData : AppFormRequestData
	{
		public AppDeleteCreditCardRequestData(int fundId)
		{
			FundId = fundId;
		}

		public int FundId { get; private set; }

		public bool HasErrors
		{
			get { return HasError; }
			set { HasError = value; }
		}

		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["fundId"] = FundId.ToString(CultureInfo.InvariantCulture);
			return fields;
		}
	}
}
