namespace AssemblyCSharp
{
	/// <summary>
	/// Request for the receipt of one transaction; the reply's receipt (an object of caption to
	/// value) goes into Recipt, a failure into Errors.
	/// </summary>
	public class AppTransactionReciptData
	{
		public AppTransactionReciptData(long? transactionId, string type)
		{
			TransactionId = transactionId;
			Type = type;
		}

		public long? TransactionId
		{
			get; private set;
		}

		public string Type
		{
			get; private set;
		}

		public LitJson.JsonData Recipt
		{
			get; set;
		}

		public string Errors
		{
			get; set;
		}
	}
}
