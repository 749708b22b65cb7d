using System.Collections.Generic;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// A new card with its first deposit. The reply sets HasError, Message, and Errors (an object
	/// of post field name to an array of messages; "ExpMonth" and "ExpYear" carry a plain string).
	/// GetPostFields names each value as the error key the form reads back.
	/// </summary>
	public class AppAddCreditCardRequestData : AppFormRequestData
	{
		public AppAddCreditCardRequestData(int cardType, string cardNumber, string cvv, int expirationMonth, string expirationYear, decimal? amount, string countryCode, string stateCode, string firstName, string lastName, string address, string city, string zipCode, string phone)
		{
			CardType = cardType;
			CardNumber = cardNumber;
			CVV = cvv;
			ExpirationMonth = expirationMonth;
			ExpirationYear = expirationYear;
			Amount = amount;
			CountryCode = countryCode;
			StateCode = stateCode;
			FirstName = firstName;
			LastName = lastName;
			Address = address;
			City = city;
			ZipCode = zipCode;
			Phone = phone;
		}

		/// <summary>
		/// Card type id from the settings' creditCards; -1 when none was chosen.
		/// </summary>
		public int CardType { get; private set; }

		public string CardNumber { get; private set; }

		public string CVV { get; private set; }

		/// <summary>
		/// 1 to 12; 0 when none was chosen.
		/// </summary>
		public int ExpirationMonth { get; private set; }

		public string ExpirationYear { get; private set; }

		/// <summary>
		/// Null when the typed amount was not a number.
		/// </summary>
		public decimal? Amount { get; private set; }

		public string CountryCode { get; private set; }

		public string StateCode { get; private set; }

		public string FirstName { get; private set; }

		public string LastName { get; private set; }

		public string Address { get; private set; }

		public string City { get; private set; }

		public string ZipCode { get; private set; }

		public string Phone { get; private set; }

		/// <summary>
		/// The post fields, named as the reply's error keys. An unchosen card type or month and an
		/// unreadable amount go out empty, so that the server names the field in its errors.
		/// </summary>
		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["cardType"] = CardType >= 0 ? CardType.ToString(CultureInfo.InvariantCulture) : string.Empty;
			fields["cardNum"] = CardNumber ?? string.Empty;
			fields["CVV2/PIN"] = CVV ?? string.Empty;
			fields["ExpMonth"] = ExpirationMonth >= 1 && ExpirationMonth <= 12 ? ExpirationMonth.ToString("00", CultureInfo.InvariantCulture) : string.Empty;
			fields["ExpYear"] = ExpirationYear ?? string.Empty;
			fields["amount"] = Amount.HasValue ? Amount.Value.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
			fields["Country"] = CountryCode ?? string.Empty;
			fields["State"] = StateCode ?? string.Empty;
			fields["FirstName"] = FirstName ?? string.Empty;
			fields["LastName"] = LastName ?? string.Empty;
			fields["Address"] = Address ?? string.Empty;
			fields["City"] = City ?? string.Empty;
			fields["postCode"] = ZipCode ?? string.Empty;
			fields["Phone"] = Phone ?? string.Empty;
			return fields;
		}
	}
}
