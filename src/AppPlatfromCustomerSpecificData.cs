namespace AssemblyCSharp
{
	/// <summary>
	/// The logged-in customer's account as the customer reply lists it under customers.
	/// </summary>
	public class AppPlatfromCustomerSpecificData : IJsonParsable
	{
		public AppPlatfromCustomerSpecificData()
		{
		}

		public long? id
		{
			get; private set;
		}

		public string FirstName
		{
			get; private set;
		}

		public string LastName
		{
			get; private set;
		}

		public string email
		{
			get; private set;
		}

		public string Phone
		{
			get; private set;
		}

		/// <summary>
		/// Country id as text.
		/// </summary>
		public string Country
		{
			get; private set;
		}

		public string currency
		{
			get; private set;
		}

		public AppAbuseCancelData abuseCancel
		{
			get; private set;
		}
	}
}
