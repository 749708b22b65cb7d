// Stand-in for the trading platform's servers: start-up (init, terms, platform data), sessions,
// sign-in and the customer's account (customer data, sign-up, password, personal details).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace PlatformServer
{
	public partial class Platform
	{
		/// <summary>The request names of the init reply's urls; each is served at /api/&lt;name&gt;.</summary>
		public static readonly HashSet<string> Actions = new HashSet<string>
		{
			"Terms", "Platform", "Login", "Logout", "Customer", "Click", "60SecTakePosition", "TakePosition", "CancelPosition",
			"GetSellPrice", "SellPosition", "RolloverPosition", "DoubleUpPosition", "ExpiredPositions", "ExpiredRates",
			"ValidateCaptcha", "CreateAccount", "ForgotPassword", "ChangePassword", "UpdateCustomerDetails", "Deposit",
			"AddCreditCard", "DeleteCreditCard", "Withdrawal", "TransactionHistory", "TransactionRecipt", "Faq"
		};

		/// <summary>Requests answered without a signed-in customer.</summary>
		static readonly HashSet<string> Public = new HashSet<string>
		{
			"Terms", "Platform", "Login", "Logout", "Click", "ValidateCaptcha", "CreateAccount", "ForgotPassword", "Faq"
		};

		/// <summary>
		/// Answers one API request (every request but init): an unknown or dropped session gets
		/// "sessionLost", a customer request without a signed-in customer gets "notLoggedIn".
		/// </summary>
		public JsonNode Handle(string action, Dictionary<string, string> form)
		{
			lock (mLock)
			{
				Session session = FindSession(Field(form, "sessionId"));
				if (session == null)
					return Errors("sessionLost");
				string lang = Field(form, "lang");
				if (lang != null && Languages().Contains(lang))
					session.Lang = lang;
				Customer customer = null;
				if (session.CustomerId != null)
					customer = mCustomers[session.CustomerId.Value];
				if (customer == null && !Public.Contains(action))
					return Errors("notLoggedIn");
				long now = Now();
				mMarket.Tick(now);
				EnsureOptions(now);
				Settle(now);
				switch (action)
				{
					case "Terms": return Terms(lang ?? session.Lang);
					case "Platform": return PlatformData(now);
					case "Login": return Login(session, form);
					case "Logout": session.CustomerId = null; return new JsonObject();
					case "Customer": return CustomerData(customer, now);
					case "Click": return Click(session, form);
					case "ValidateCaptcha": return ValidateCaptcha(session, form);
					case "CreateAccount": return CreateAccount(session, form);
					case "ForgotPassword": return ForgotPassword(session, form);
					case "ChangePassword": return ChangePassword(session, customer, form);
					case "UpdateCustomerDetails": return UpdateCustomerDetails(session, customer, form);
					case "60SecTakePosition": return TakeSixtySeconds(session, customer, form, now);
					case "TakePosition": return TakePosition(session, customer, form, now);
					case "CancelPosition": return CancelPosition(session, customer, form, now);
					case "GetSellPrice": return GetSellPrice(session, customer, form, now);
					case "SellPosition": return SellPosition(session, customer, form, now);
					case "RolloverPosition": return RolloverPosition(session, customer, form, now);
					case "DoubleUpPosition": return DoubleUpPosition(session, customer, form, now);
					case "ExpiredPositions": return ExpiredPositions(session, customer, form);
					case "ExpiredRates": return ExpiredRates(form, now);
					case "Deposit": return Deposit(session, customer, form, now);
					case "AddCreditCard": return AddCreditCard(session, customer, form, now);
					case "DeleteCreditCard": return DeleteCreditCard(session, customer, form);
					case "Withdrawal": return Withdrawal(session, customer, form, now);
					case "TransactionHistory": return TransactionHistory(customer, form);
					case "TransactionRecipt": return TransactionRecipt(session, customer, form);
					case "Faq": return Faq();
				}
				return Errors("unknown request " + action);
			}
		}

		#region helpers

		static string Field(Dictionary<string, string> form, string name)
		{
			string value;
			if (form.TryGetValue(name, out value))
				return value;
			return null;
		}

		static bool Blank(string text)
		{
			return text == null || text.Trim().Length == 0;
		}

		static JsonObject Errors(string text)
		{
			JsonObject reply = new JsonObject();
			reply["errors"] = text;
			return reply;
		}

		static JsonObject Message(string text)
		{
			JsonObject reply = new JsonObject();
			reply["message"] = text;
			return reply;
		}

		/// <summary>{"message":..,"errors":{field:[text]}}; with no field errors just the message.</summary>
		static JsonObject FieldErrors(string message, Dictionary<string, string> errors)
		{
			JsonObject reply = Message(message);
			JsonObject fields = new JsonObject();
			foreach (KeyValuePair<string, string> error in errors)
				fields[error.Key] = new JsonArray(JsonValue.Create(error.Value));
			reply["errors"] = fields;
			return reply;
		}

		static bool TryMoney(string text, out decimal amount)
		{
			return decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
		}

		static bool IsEmail(string text)
		{
			return text != null && Regex.IsMatch(text.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
		}

		/// <summary>A password has at least 6 characters with a letter and a digit.</summary>
		static bool IsGoodPassword(string text)
		{
			return text != null && text.Length >= 6 && text.Any(char.IsLetter) && text.Any(char.IsDigit);
		}

		static bool IsName(string text)
		{
			return !Blank(text) && text.Trim().All(c => char.IsLetter(c) || c == ' ' || c == '-' || c == '\'');
		}

		/// <summary>
		/// A phone number is 6 to 15 digits, with an optional leading '+' and '-' or spaces between
		/// its parts (country prefix, area, number).
		/// </summary>
		static bool IsPhone(string text)
		{
			if (text == null || !Regex.IsMatch(text.Trim(), @"^\+?\d+([- ]\d+)*$"))
				return false;
			int digits = text.Count(char.IsDigit);
			return digits >= 6 && digits <= 15;
		}

		bool IsCountry(string id)
		{
			return id != null && mSeed["countries"].AsArray().Any(c => ((int)c["id"]).ToString(CultureInfo.InvariantCulture) == id.Trim());
		}

		bool IsCurrency(string key)
		{
			return key != null && mSeed["currencies"].AsArray().Any(c => (string)c["Key"] == key);
		}

		List<string> Languages()
		{
			return mSeed["languages"].AsArray().Select(l => (string)l["key"]).ToList();
		}

		/// <summary>A server message in the session's language (the "server" section of its terms file).</summary>
		string Text(Session session, string key, params object[] args)
		{
			JsonNode terms = LoadTerms(session.Lang);
			string text = (string)terms["server"][key];
			if (text == null)
				text = (string)LoadTerms((string)mSeed["defaultLanguage"])["server"][key];
			return string.Format(CultureInfo.InvariantCulture, text ?? key, args);
		}

		Dictionary<string, JsonNode> mTerms = new Dictionary<string, JsonNode>();

		/// <summary>The terms file of a language (the default language's for an unknown one), read once.</summary>
		JsonNode LoadTerms(string lang)
		{
			if (lang == null || !Languages().Contains(lang))
				lang = (string)mSeed["defaultLanguage"];
			JsonNode terms;
			if (!mTerms.TryGetValue(lang, out terms))
			{
				terms = JsonNode.Parse(ReadResource("PlatformServer.terms." + lang + ".json"));
				mTerms[lang] = terms;
			}
			return terms;
		}

		Customer FindCustomerByEmail(string email)
		{
			return mCustomers.Values.FirstOrDefault(c => string.Equals(c.Email, email == null ? null : email.Trim(), StringComparison.OrdinalIgnoreCase));
		}

		#endregion

		#region start-up

		/// <summary>
		/// Opens a new session and returns the platform's settings: the URLs of every request, the
		/// streamer, the label and its configuration, languages, countries, currencies and states.
		/// </summary>
		public JsonObject Init(Dictionary<string, string> form, string apiBaseUrl)
		{
			lock (mLock)
			{
				string lang = Field(form, "lang");
				if (lang == null || !Languages().Contains(lang))
					lang = (string)mSeed["defaultLanguage"];
				Session session = NewSession(lang);
				Console.WriteLine("init: session " + session.Id + " (" + lang + ", version " + Field(form, "version") + ", " + Field(form, "platform") + ")");
				JsonObject reply = new JsonObject();
				reply["sessionId"] = session.Id;
				reply["apiBaseUrl"] = apiBaseUrl;
				reply["labelName"] = mLabel;
				reply["serverTime"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture);
				reply["timeZoneOffset"] = (int)mSeed["timeZone"]["offsetMinutes"];
				reply["timeZoneName"] = (string)mSeed["timeZone"]["name"];
				reply["languages"] = new JsonArray(Languages().Select(l => (JsonNode)JsonValue.Create(l)).ToArray());
				reply["defaultLanguage"] = (string)mSeed["defaultLanguage"];
				reply["currency"] = (string)mSeed["currencies"][0]["Key"];
				JsonObject symbols = new JsonObject();
				foreach (JsonNode currency in mSeed["currencies"].AsArray())
					symbols[(string)currency["Key"]] = (string)currency["symbol"];
				reply["currencySymbols"] = symbols;
				JsonObject urls = new JsonObject();
				foreach (string action in Actions)
					urls[action] = "{0}/api/" + action;
				urls["Captcha"] = "{0}/captcha?sessionId={1}&t={2}";
				urls["Skin"] = "{0}/skin/{1}/{2}";
				reply["urls"] = urls;
				reply["streamerUrls"] = new JsonArray(JsonValue.Create(apiBaseUrl + "/streamer"));
				JsonObject settings = new JsonObject();
				settings["creditCards"] = mSeed["creditCardTypes"].DeepClone();
				settings["sixtySecondsExpiryTime"] = mSeed["sixtySecondsExpiryTime"].DeepClone();
				reply["settings"] = settings;
				reply["config"] = JsonNode.Parse(mSeed["config"].ToJsonString().Replace("{apiBase}", apiBaseUrl));
				reply["countries"] = new JsonArray(mSeed["countries"].AsArray().Select(c => c.DeepClone()).ToArray());
				reply["currencies"] = new JsonArray(mSeed["currencies"].AsArray().Select(c =>
				{
					JsonObject item = new JsonObject();
					item["Key"] = (string)c["Key"];
					item["Value"] = (string)c["name"];
					return (JsonNode)item;
				}).ToArray());
				reply["states"] = mSeed["states"].DeepClone();
				JsonArray feeds = new JsonArray();
				foreach (JsonNode feed in mSeed["newsFeeds"].AsArray())
				{
					JsonObject item = new JsonObject();
					item["Name"] = (string)feed["name"];
					item["Url"] = apiBaseUrl + "/news/" + (string)feed["id"] + ".rss";
					feeds.Add(item);
				}
				reply["config"]["syndications"] = feeds;
				return reply;
			}
		}

		/// <summary>The term texts of a language ("mobileApps" and "downloadApp"); unknown languages get the default one.</summary>
		JsonNode Terms(string lang)
		{
			JsonObject terms = LoadTerms(lang).DeepClone().AsObject();
			terms.Remove("server");
			return terms;
		}

		/// <summary>
		/// Assets, their trading sessions (yesterday to six days ahead), the listed options of the
		/// binary products and the sixty-second rules. The reply may be cached until the next
		/// listed option ends.
		/// </summary>
		JsonNode PlatformData(long now)
		{
			JsonObject data = new JsonObject();
			JsonArray assets = new JsonArray();
			foreach (JsonObject asset in mAssets.Values)
			{
				JsonObject item = new JsonObject();
				foreach (string key in new[] { "id", "name", "type", "tailDigits", "pipTailDigits", "bmoEnabled", "pairsCall", "pairsPut" })
				{
					if (asset[key] != null)
						item[key] = asset[key].DeepClone();
				}
				item["callPercent"] = CallPercent((int)asset["id"]);
				assets.Add(item);
			}
			data["assets"] = assets;
			JsonArray times = new JsonArray();
			DateTime today = DateTimeOffset.FromUnixTimeSeconds(now).UtcDateTime.Date;
			foreach (JsonNode trading in mSeed["tradingTimes"].AsArray())
			{
				for (int day = -1; day <= 6; day++)
				{
					DateTime date = today.AddDays(day);
					if (!trading["days"].AsArray().Any(d => (int)d == (int)date.DayOfWeek))
						continue;
					foreach (JsonNode assetId in trading["assets"].AsArray())
					{
						JsonObject session = new JsonObject();
						session["assetId"] = (int)assetId;
						session["startDate"] = (date + ParseClock((string)trading["open"])).ToString(DateFormat, CultureInfo.InvariantCulture);
						session["endDate"] = (date + ParseClock((string)trading["close"])).ToString(DateFormat, CultureInfo.InvariantCulture);
						times.Add(session);
					}
				}
			}
			data["assetsTradingTimes"] = times;
			JsonArray options = new JsonArray();
			foreach (string game in new[] { "binary", "longTerm", "pairs" })
			{
				foreach (Option option in ListedOptions(game, now))
					options.Add(OptionJson(option));
			}
			data["binaryOptions"] = options;
			JsonArray rules = new JsonArray();
			foreach (Option rule in ListedOptions("sixtySeconds", now))
			{
				JsonObject item = new JsonObject();
				item["id"] = rule.Id;
				item["assetId"] = rule.AssetId;
				item["startTime"] = FormatDate(rule.Start);
				item["endTime"] = FormatDate(rule.End);
				item["minAmount"] = rule.MinAmount;
				item["maxAmount"] = rule.MaxAmount;
				item["profit"] = rule.Profit;
				rules.Add(item);
			}
			data["rulesSixtySeconds"] = rules;
			data["sixtySecondsOptions"] = new JsonArray();
			data["forexRules"] = new JsonArray();
			data["ldoVirtualOptions"] = new JsonArray();
			data["oneTouchOptions"] = new JsonArray();
			JsonObject reply = new JsonObject();
			reply["isValid"] = true;
			JsonObject attributes = new JsonObject();
			long nextEnd = mOptions.Values.Where(o => o.End > now).Select(o => o.End).DefaultIfEmpty(now + 60).Min();
			attributes["expirySeconds"] = (int)Math.Max(1, nextEnd - now);
			attributes["invalidSeconds"] = 600;
			reply["attributes"] = attributes;
			reply["data"] = data;
			return reply;
		}

		/// <summary>
		/// The traders' choice of an asset: the share in percent of the stakes of all open positions
		/// on it that are calls; 50 when none is open.
		/// </summary>
		int CallPercent(int assetId)
		{
			List<Position> open = mPositions.Where(p => p.IsOpen && p.AssetId == assetId).ToList();
			decimal total = open.Sum(p => p.Amount);
			if (total == 0)
				return 50;
			return (int)Math.Round(open.Where(p => p.Direction == "call").Sum(p => p.Amount) * 100m / total);
		}

		JsonObject OptionJson(Option option)
		{
			JsonObject item = new JsonObject();
			item["id"] = option.Id;
			item["assetId"] = option.AssetId;
			item["optionType"] = option.Game;
			item["startDateTimestamp"] = option.Start;
			item["endDateTimestamp"] = option.End;
			item["startDate"] = FormatDate(option.Start);
			item["endDate"] = FormatDate(option.End);
			item["noPositionTime"] = option.Schedule.NoPositionTimeMinutes;
			item["maxBuyOutTime"] = option.Schedule.MaxBuyOutTimeMinutes;
			item["noRolloverTime"] = option.Schedule.NoRolloverTimeMinutes;
			item["bmoSuspended"] = false;
			item["profit"] = option.Profit;
			item["loss"] = option.Loss;
			item["minAmount"] = option.MinAmount;
			item["maxAmount"] = option.MaxAmount;
			return item;
		}

		#endregion

		#region sign-in and customer data

		/// <summary>
		/// Signs the session in by e-mail (or by customer number) and password.
		/// </summary>
		JsonNode Login(Session session, Dictionary<string, string> form)
		{
			string login = Field(form, "email");
			string password = Field(form, "password");
			Customer customer = FindCustomerByEmail(login);
			long number;
			if (customer == null && login != null && long.TryParse(login.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out number))
				mCustomers.TryGetValue(number, out customer);
			if (customer == null || customer.Password != password)
			{
				Console.WriteLine("login refused for " + login);
				return Errors(Text(session, "loginFailed"));
			}
			session.CustomerId = customer.Id;
			Console.WriteLine("login: customer " + customer.Id + " on session " + session.Id);
			JsonObject reply = new JsonObject();
			reply["regulationStatus"] = customer.RegulationStatus;
			reply["currency"] = customer.Currency;
			return reply;
		}

		/// <summary>
		/// The signed-in customer's account, open positions and saved cards.
		/// </summary>
		JsonNode CustomerData(Customer customer, long now)
		{
			JsonObject account = new JsonObject();
			account["id"] = customer.Id;
			account["FirstName"] = customer.FirstName;
			account["LastName"] = customer.LastName;
			account["email"] = customer.Email;
			account["Phone"] = customer.Phone;
			account["Country"] = customer.Country;
			account["currency"] = customer.Currency;
			JsonObject abuse = new JsonObject();
			foreach (KeyValuePair<string, bool> flag in customer.AbuseCancel)
				abuse[flag.Key] = flag.Value;
			account["abuseCancel"] = abuse;
			JsonObject data = new JsonObject();
			data["customers"] = new JsonArray(account);
			List<Position> open = mPositions.Where(p => p.CustomerId == customer.Id && p.IsOpen).OrderBy(p => p.Taken).ToList();
			data["binaryPositions"] = new JsonArray(open.Where(p => p.Game != "sixtySeconds").Select(p => (JsonNode)BinaryPositionJson(p)).ToArray());
			JsonArray sixty = new JsonArray();
			foreach (IGrouping<long, Position> rule in open.Where(p => p.Game == "sixtySeconds").GroupBy(p => p.OptionId))
			{
				JsonObject item = new JsonObject();
				item["ruleId"] = rule.Key;
				item["positions"] = new JsonArray(rule.Select(p => (JsonNode)SixtySecondsPositionJson(p)).ToArray());
				sixty.Add(item);
			}
			data["sixtySecondsPositions"] = sixty;
			data["forexPositions"] = new JsonArray();
			data["ldoPositions"] = new JsonArray();
			data["oneTouchPositions"] = new JsonArray();
			data["creditCards"] = new JsonArray(customer.Cards.Select(c =>
			{
				JsonObject card = new JsonObject();
				card["fundId"] = c.FundId;
				card["Name"] = CardName(c);
				return (JsonNode)card;
			}).ToArray());
			JsonObject reply = new JsonObject();
			reply["isValid"] = true;
			JsonObject attributes = new JsonObject();
			long nextExpiry = open.Select(p => p.Expiry).DefaultIfEmpty(now + 60).Min();
			attributes["expirySeconds"] = (int)Math.Max(1, Math.Min(60, nextExpiry - now + 1));
			attributes["invalidSeconds"] = 600;
			reply["attributes"] = attributes;
			reply["data"] = data;
			return reply;
		}

		string CardName(Card card)
		{
			string type = (string)mSeed["creditCardTypes"][card.CardType.ToString(CultureInfo.InvariantCulture)] ?? "Card";
			return type + " ****" + card.CardNum.Substring(card.CardNum.Length - 4);
		}

		JsonNode Click(Session session, Dictionary<string, string> form)
		{
			Console.WriteLine("click: " + Field(form, "productName") + " " + Field(form, "direction") + " asset " + Field(form, "assetId") + " option " + Field(form, "optionId") + " (session " + session.Id + ")");
			return new JsonObject();
		}

		#endregion

		#region account forms

		JsonNode ValidateCaptcha(Session session, Dictionary<string, string> form)
		{
			if (CaptchaMatches(session, Field(form, "captcha")))
				return new JsonObject();
			Dictionary<string, string> errors = new Dictionary<string, string>();
			errors["captcha"] = Text(session, "captchaWrong");
			return FieldErrors(Text(session, "captchaWrong"), errors);
		}

		/// <summary>
		/// Opens an account after checking every field and the session's captcha; the new customer
		/// starts with a zero balance, no cards and the regulation status "none".
		/// </summary>
		JsonNode CreateAccount(Session session, Dictionary<string, string> form)
		{
			Dictionary<string, string> errors = new Dictionary<string, string>();
			string first = Field(form, "FirstName");
			string last = Field(form, "LastName");
			string email = Field(form, "email");
			string password = Field(form, "password");
			string repeat = Field(form, "repeatPassword");
			string country = Field(form, "Country");
			string currency = Field(form, "currency");
			string phone = Field(form, "Phone");
			string birthday = Field(form, "birthday");
			if (!IsName(first))
				errors["FirstName"] = Text(session, Blank(first) ? "required" : "nameLetters");
			if (!IsName(last))
				errors["LastName"] = Text(session, Blank(last) ? "required" : "nameLetters");
			if (!IsEmail(email))
				errors["email"] = Text(session, "emailInvalid");
			else if (FindCustomerByEmail(email) != null)
				errors["email"] = Text(session, "emailTaken");
			if (!IsGoodPassword(password))
				errors["password"] = Text(session, "passwordRule");
			if (repeat != password)
				errors["repeatPassword"] = Text(session, "passwordsDiffer");
			if (!IsCountry(country))
				errors["Country"] = Text(session, "countryUnknown");
			if (!IsCurrency(currency))
				errors["currency"] = Text(session, "currencyUnknown");
			if (!IsPhone(phone))
				errors["Phone"] = Text(session, "phoneInvalid");
			if (!Blank(birthday))
			{
				DateTime born;
				if (!DateTime.TryParseExact(birthday.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out born))
					errors["birthday"] = Text(session, "birthdayInvalid");
				else if (born.AddYears(18) > DateTime.UtcNow.Date)
					errors["birthday"] = Text(session, "birthdayAgeLimit");
			}
			if (!CaptchaMatches(session, Field(form, "captcha")))
				errors["captcha"] = Text(session, "captchaWrong");
			if (errors.Count > 0)
				return FieldErrors(Text(session, "formHasErrors"), errors);
			session.Captcha = null;
			Customer customer = new Customer();
			customer.Id = mNextCustomerId++;
			customer.Email = email.Trim();
			customer.Password = password;
			customer.FirstName = first.Trim();
			customer.LastName = last.Trim();
			customer.Phone = phone.Trim();
			customer.Country = country.Trim();
			customer.Currency = currency;
			customer.Birthday = Blank(birthday) ? null : birthday.Trim();
			customer.RegulationStatus = "none";
			foreach (string game in new[] { "binary", "longTerm", "pairs", "sixtySeconds" })
				customer.AbuseCancel[game] = false;
			mCustomers[customer.Id] = customer;
			Console.WriteLine("account " + customer.Id + " opened for " + customer.Email);
			return Message(Text(session, "accountOpened", customer.Id));
		}

		/// <summary>
		/// Checks the captcha and that the e-mail belongs to a customer, then "sends" the reset
		/// link (printed on the console).
		/// </summary>
		JsonNode ForgotPassword(Session session, Dictionary<string, string> form)
		{
			Dictionary<string, string> errors = new Dictionary<string, string>();
			string email = Field(form, "email");
			Customer customer = IsEmail(email) ? FindCustomerByEmail(email) : null;
			if (!IsEmail(email))
				errors["email"] = Text(session, "emailInvalid");
			else if (customer == null)
				errors["email"] = Text(session, "emailUnknown");
			if (!CaptchaMatches(session, Field(form, "captcha")))
				errors["captcha"] = Text(session, "captchaWrong");
			if (errors.Count > 0)
				return FieldErrors(Text(session, "formHasErrors"), errors);
			session.Captcha = null;
			byte[] token = new byte[8];
			mRandom.NextBytes(token);
			Console.WriteLine("password reset for " + customer.Email + ": " + Field(form, "url") + "?token=" + Convert.ToHexString(token).ToLowerInvariant());
			return Message(Text(session, "resetSent", customer.Email));
		}

		JsonNode ChangePassword(Session session, Customer customer, Dictionary<string, string> form)
		{
			Dictionary<string, string> errors = new Dictionary<string, string>();
			string old = Field(form, "oldPassword");
			string password = Field(form, "password");
			if (old != customer.Password)
				errors["oldPassword"] = Text(session, "oldPasswordWrong");
			if (!IsGoodPassword(password))
				errors["password"] = Text(session, "passwordRule");
			else if (password == old)
				errors["password"] = Text(session, "passwordSame");
			if (Field(form, "repeatPassword") != password)
				errors["repeatPassword"] = Text(session, "passwordsDiffer");
			if (errors.Count > 0)
				return FieldErrors(Text(session, "formHasErrors"), errors);
			customer.Password = password;
			return Message(Text(session, "passwordChanged"));
		}

		/// <summary>Personal details: errors come back as one text naming the first wrong field.</summary>
		JsonNode UpdateCustomerDetails(Session session, Customer customer, Dictionary<string, string> form)
		{
			string email = Field(form, "email");
			string first = Field(form, "FirstName");
			string last = Field(form, "LastName");
			string country = Field(form, "Country");
			string phone = Field(form, "Phone");
			Customer owner = IsEmail(email) ? FindCustomerByEmail(email) : null;
			string error = null;
			if (!IsName(first))
				error = Text(session, "detailsFirstName");
			else if (!IsName(last))
				error = Text(session, "detailsLastName");
			else if (!IsEmail(email))
				error = Text(session, "emailInvalid");
			else if (owner != null && owner != customer)
				error = Text(session, "emailTaken");
			else if (!IsCountry(country))
				error = Text(session, "countryUnknown");
			else if (!IsPhone(phone))
				error = Text(session, "phoneInvalid");
			if (error != null)
				return Errors(error);
			customer.Email = email.Trim();
			customer.FirstName = first.Trim();
			customer.LastName = last.Trim();
			customer.Country = country.Trim();
			customer.Phone = phone.Trim();
			return Message(Text(session, "detailsSaved"));
		}

		/// <summary>The FAQ: a top-level array of {question, answer}.</summary>
		JsonNode Faq()
		{
			return mSeed["faq"].DeepClone();
		}

		#endregion
	}
}
