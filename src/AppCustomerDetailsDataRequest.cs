using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Update of the customer's personal details. The reply sets Errors (the server's text, null on
	/// success) and IsSucceful.
	/// </summary>
	public class AppCustomerDetailsDataRequest
	{
		public AppCustomerDetailsDataRequest(string email, string firstName, string lastName, string country, string phone)
		{
			Email = email;
			FirstName = firstName;
			LastName = lastName;
			Country = country;
			Phone = phone;
		}

		public string Email { get; private set; }

		public string FirstName { get; private set; }

		public string LastName { get; private set; }

		/// <summary>
		/// Country id as text.
		/// </summary>
		public string Country { get; private set; }

		public string Phone { get; private set; }

		public string Errors
		{
			get; set;
		}

		public bool IsSucceful
		{
			get; set;
		}

		/// <summary>
		/// The post fields, named as the customer data's keys (which are also the error keys the
		/// details form reads: "FirstName", "LastName", "email", "Phone", "Country").
		/// </summary>
		public IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["email"] = Email ?? string.Empty;
			fields["FirstName"] = FirstName ?? string.Empty;
			fields["LastName"] = LastName ?? string.Empty;
			fields["Country"] = Country ?? string.Empty;
			fields["Phone"] = Phone ?? string.Empty;
			return fields;
		}
	}
}
