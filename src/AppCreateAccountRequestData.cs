using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// New-account request as the form fills it. The reply sets HasError, Message, and Errors (an
	/// object of post field name to an array of messages). GetPostFields names each value as the
	/// error key the form reads back ("FirstName", "LastName", "email", "password",
	/// "repeatPassword", "captcha", "Phone", "Country", "currency", "birthday").
	/// </summary>
	public class AppCreateAccountRequestData : AppFormRequestData, ICaptchaValidateEnabled
	{
		public AppCreateAccountRequestData(string firstName, string lastName, string personalId, string email, string password, string passwordRepeat, string captcha, string countryPrefix, string phonePrefix, string phoneNumber, string country, string currency, string address, string city, bool acceptTerms, string language, string day, string month, string year, string gender, object forcedExtraFields)
		{
			FirstName = firstName;
			LastName = lastName;
			PersonalId = personalId;
			Email = email;
			Password = password;
			PasswordRepeat = passwordRepeat;
			Captcha = captcha;
			CountryPrefix = countryPrefix;
			PhonePrefix = phonePrefix;
			PhoneNumber = phoneNumber;
			Country = country;
			Currency = currency;
			Address = address;
			City = city;
			AcceptTerms = acceptTerms;
			Language = language;
			Day = day;
			Month = month;
			Year = year;
			Gender = gender;
			ForcedExtraFields = forcedExtraFields;
		}

		public string FirstName { get; private set; }

		public string LastName { get; private set; }

		public string PersonalId { get; private set; }

		public string Email { get; private set; }

		public string Password { get; private set; }

		public string PasswordRepeat { get; private set; }

		public string Captcha { get; private set; }

		public string CountryPrefix { get; private set; }

		public string PhonePrefix { get; private set; }

		public string PhoneNumber { get; private set; }

		public string Country { get; private set; }

		public string Currency { get; private set; }

		public string Address { get; private set; }

		public string City { get; private set; }

		public bool AcceptTerms { get; private set; }

		public string Language { get; private set; }

		public string Day { get; private set; }

		public string Month { get; private set; }

		public string Year { get; private set; }

		/// <summary>
		/// "male", "female" or null when the form does not ask.
		/// </summary>
		public string Gender { get; private set; }

		/// <summary>
		/// Extra post fields the configuration forces (a dictionary or a JSON object of name to
		/// value); null for none.
		/// </summary>
		public object ForcedExtraFields { get; private set; }

		/// <summary>
		/// The phone as one value: the three parts joined with "-", e.g. "44-20-7946000".
		/// </summary>
		private string Phone
		{
			get
			{
				return string.Join("-", new string[] { CountryPrefix ?? string.Empty, PhonePrefix ?? string.Empty, PhoneNumber ?? string.Empty });
			}
		}

		/// <summary>
		/// The birthday as "yyyy-MM-dd", or null when any part is missing or not a number.
		/// </summary>
		private string Birthday
		{
			get
			{
				int day, month, year;
				if (!int.TryParse(Day, out day) || !int.TryParse(Month, out month) || !int.TryParse(Year, out year))
				{
					return null;
				}
				return year.ToString("0000") + "-" + month.ToString("00") + "-" + day.ToString("00");
			}
		}

		/// <summary>
		/// The post fields, named as the reply's error keys; optional values are left out when
		/// empty, and forced extra fields are added last (they may replace a field).
		/// </summary>
		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["FirstName"] = FirstName ?? string.Empty;
			fields["LastName"] = LastName ?? string.Empty;
			fields["email"] = Email ?? string.Empty;
			fields["password"] = Password ?? string.Empty;
			fields["repeatPassword"] = PasswordRepeat ?? string.Empty;
			fields["captcha"] = Captcha ?? string.Empty;
			fields["Phone"] = Phone;
			fields["Country"] = Country ?? string.Empty;
			fields["currency"] = Currency ?? string.Empty;
			fields["terms"] = AcceptTerms ? "1" : "0";
			fields["language"] = Language ?? string.Empty;
			AddIfSet(fields, "id", PersonalId);
			AddIfSet(fields, "Address", Address);
			AddIfSet(fields, "City", City);
			AddIfSet(fields, "birthday", Birthday);
			AddIfSet(fields, "gender", Gender);
			IDictionary extra = ForcedExtraFields as IDictionary;
			if (extra != null)
			{
				foreach (DictionaryEntry entry in extra)
				{
					if (entry.Key != null && entry.Value != null)
					{
						fields[entry.Key.ToString()] = entry.Value.ToString();
					}
				}
			}
			return fields;
		}

		private static void AddIfSet(Dictionary<string, string> fields, string name, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				fields[name] = value;
			}
		}
	}
}
