// Stand-in for the trading platform's servers: the cashier (deposits with saved or new cards,
// card removal, withdrawals) and the banking history with its receipts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PlatformServer
{
	public partial class Platform
	{
		decimal DepositMin
		{
			get { return (decimal)mSeed["depositLimits"]["min"]; }
		}

		decimal DepositMax
		{
			get { return (decimal)mSeed["depositLimits"]["max"]; }
		}

		/// <summary>A CVV is 3 digits, 4 for American Express (card type 3).</summary>
		static bool IsCvv(string cvv, int cardType)
		{
			int length = cardType == 3 ? 4 : 3;
			return cvv != null && cvv.Trim().Length == length && cvv.Trim().All(char.IsDigit);
		}

		/// <summary>13 to 19 digits passing the Luhn check.</summary>
		static bool IsCardNumber(string number)
		{
			if (number == null)
				return false;
			string digits = number.Replace(" ", "").Replace("-", "");
			if (digits.Length < 13 || digits.Length > 19 || !digits.All(char.IsDigit))
				return false;
			int sum = 0;
			for (int i = 0; i < digits.Length; i++)
			{
				int d = digits[digits.Length - 1 - i] - '0';
				if (i % 2 == 1)
				{
					d *= 2;
					if (d > 9)
						d -= 9;
				}
				sum += d;
			}
			return sum % 10 == 0;
		}

		string CheckDepositAmount(Session session, string text, out decimal amount)
		{
			if (!TryMoney(text, out amount) || amount <= 0)
				return Text(session, "amountInvalid");
			if (amount < DepositMin || amount > DepositMax)
				return Text(session, "depositRange", Money(DepositMin), Money(DepositMax));
			return null;
		}

		Transaction Book(Customer customer, string type, decimal amount, string status, string method, long now)
		{
			Transaction transaction = new Transaction();
			transaction.Id = mNextTransactionId++;
			transaction.Type = type;
			transaction.Date = now;
			transaction.Amount = amount;
			transaction.Currency = customer.Currency;
			transaction.Status = status;
			transaction.Method = method;
			customer.Balance += type == "deposit" ? amount : -amount;
			transaction.BalanceAfter = customer.Balance;
			customer.Transactions.Add(transaction);
			Console.WriteLine(type + " " + transaction.Id + ": customer " + customer.Id + " " + Money(amount) + " " + customer.Currency + " (" + method + "), balance " + Money(customer.Balance));
			return transaction;
		}

		/// <summary>Deposit with a saved card: the card must be the customer's, the CVV right for its type, the amount within the limits.</summary>
		JsonNode Deposit(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Dictionary<string, string> errors = new Dictionary<string, string>();
			int fundId;
			Card card = null;
			if (int.TryParse(Field(form, "fundId"), NumberStyles.None, CultureInfo.InvariantCulture, out fundId))
				card = customer.Cards.FirstOrDefault(c => c.FundId == fundId);
			if (card == null)
				errors["fundId"] = Text(session, "cardUnknown");
			else if (!IsCvv(Field(form, "CVV2/PIN"), card.CardType))
				errors["CVV2/PIN"] = Text(session, "cvvInvalid");
			decimal amount;
			string amountError = CheckDepositAmount(session, Field(form, "amount"), out amount);
			if (amountError != null)
				errors["amount"] = amountError;
			if (errors.Count > 0)
				return FieldErrors(Text(session, "depositRefused"), errors);
			Book(customer, "deposit", amount, "approved", CardName(card), now);
			return Message(Text(session, "depositApproved", Money(amount), customer.Currency));
		}

		/// <summary>
		/// Deposit with a new card: every card and billing field is checked (the expiry errors are
		/// plain texts, the others lists); the card is saved and the amount deposited.
		/// </summary>
		JsonNode AddCreditCard(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Dictionary<string, string> errors = new Dictionary<string, string>();
			int cardType;
			if (!int.TryParse(Field(form, "cardType"), NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out cardType)
				|| mSeed["creditCardTypes"][cardType.ToString(CultureInfo.InvariantCulture)] == null)
				errors["cardType"] = Text(session, "cardTypeInvalid");
			string number = Field(form, "cardNum");
			if (!IsCardNumber(number))
				errors["cardNum"] = Text(session, "cardNumberInvalid");
			if (!IsCvv(Field(form, "CVV2/PIN"), cardType))
				errors["CVV2/PIN"] = Text(session, "cvvInvalid");
			decimal amount;
			string amountError = CheckDepositAmount(session, Field(form, "amount"), out amount);
			if (amountError != null)
				errors["amount"] = amountError;
			string country = Field(form, "Country");
			if (!IsCountry(country))
				errors["Country"] = Text(session, "countryUnknown");
			else
			{
				JsonNode states = mSeed["states"][country.Trim()];
				string state = Field(form, "State");
				if (states != null && !states.AsArray().Any(s => (string)s["StateId"] == state))
					errors["State"] = Text(session, "stateRequired");
			}
			foreach (string name in new[] { "FirstName", "LastName" })
			{
				if (!IsName(Field(form, name)))
					errors[name] = Text(session, Blank(Field(form, name)) ? "required" : "nameLetters");
			}
			foreach (string name in new[] { "Address", "City", "postCode" })
			{
				if (Blank(Field(form, name)))
					errors[name] = Text(session, "required");
			}
			if (!IsPhone(Field(form, "Phone")))
				errors["Phone"] = Text(session, "phoneInvalid");
			int month;
			int year;
			DateTime today = DateTimeOffset.FromUnixTimeSeconds(now).UtcDateTime;
			bool hasMonth = int.TryParse(Field(form, "ExpMonth"), NumberStyles.None, CultureInfo.InvariantCulture, out month) && month >= 1 && month <= 12;
			bool hasYear = int.TryParse(Field(form, "ExpYear"), NumberStyles.None, CultureInfo.InvariantCulture, out year) && year >= today.Year && year <= today.Year + 20;
			string expiryError = null;
			if (!hasMonth)
				expiryError = "ExpMonth";
			else if (!hasYear)
				expiryError = "ExpYear";
			else if (year == today.Year && month < today.Month)
				expiryError = "ExpMonth";
			JsonObject reply;
			if (errors.Count > 0 || expiryError != null)
			{
				reply = FieldErrors(Text(session, "depositRefused"), errors);
				if (expiryError != null)
					reply["errors"][expiryError] = Text(session, "cardExpired");
				return reply;
			}
			string digits = number.Replace(" ", "").Replace("-", "");
			if (customer.Cards.Any(c => c.CardNum == digits))
				return FieldErrors(Text(session, "cardAlreadySaved"), new Dictionary<string, string>());
			Card card = new Card();
			card.FundId = mNextFundId++;
			card.CardType = cardType;
			card.CardNum = digits;
			card.ExpMonth = month;
			card.ExpYear = year.ToString(CultureInfo.InvariantCulture);
			card.FirstName = Field(form, "FirstName").Trim();
			card.LastName = Field(form, "LastName").Trim();
			card.Country = country.Trim();
			card.State = Field(form, "State");
			card.Address = Field(form, "Address").Trim();
			card.City = Field(form, "City").Trim();
			card.PostCode = Field(form, "postCode").Trim();
			card.Phone = Field(form, "Phone").Trim();
			customer.Cards.Add(card);
			Book(customer, "deposit", amount, "approved", CardName(card), now);
			return Message(Text(session, "depositApproved", Money(amount), customer.Currency));
		}

		JsonNode DeleteCreditCard(Session session, Customer customer, Dictionary<string, string> form)
		{
			int fundId;
			Card card = null;
			if (int.TryParse(Field(form, "fundId"), NumberStyles.None, CultureInfo.InvariantCulture, out fundId))
				card = customer.Cards.FirstOrDefault(c => c.FundId == fundId);
			if (card == null)
			{
				JsonObject reply = Message(Text(session, "cardUnknown"));
				reply["errors"] = Text(session, "cardUnknown");
				return reply;
			}
			customer.Cards.Remove(card);
			Console.WriteLine("card " + card.FundId + " of customer " + customer.Id + " removed");
			return Message(Text(session, "cardDeleted", CardName(card)));
		}

		/// <summary>A withdrawal request: at least the minimum and no more than the balance; it is booked as pending.</summary>
		JsonNode Withdrawal(Session session, Customer customer, Dictionary<string, string> form, long now)
		{
			Dictionary<string, string> errors = new Dictionary<string, string>();
			decimal amount;
			decimal min = (decimal)mSeed["withdrawalLimits"]["min"];
			if (!TryMoney(Field(form, "amount"), out amount) || amount <= 0)
				errors["amount"] = Text(session, "amountInvalid");
			else if (amount < min)
				errors["amount"] = Text(session, "withdrawalMinimum", Money(min), customer.Currency);
			else if (amount > customer.Balance)
				errors["amount"] = Text(session, "insufficientFunds");
			if (errors.Count > 0)
				return FieldErrors(Text(session, "withdrawalRefused"), errors);
			Book(customer, "withdrawal", amount, "pending", Field(form, "paymentMethod") ?? "creditCard", now);
			return Message(Text(session, "withdrawalAccepted", Money(amount), customer.Currency));
		}

		/// <summary>The customer's transactions between two days (both included, either open), of one type or all, newest first.</summary>
		JsonNode TransactionHistory(Customer customer, Dictionary<string, string> form)
		{
			long? from = DayStart(Field(form, "from"));
			long? to = DayStart(Field(form, "to"));
			string type = Field(form, "type") ?? "";
			JsonArray list = new JsonArray();
			foreach (Transaction transaction in customer.Transactions.OrderByDescending(t => t.Date).ThenByDescending(t => t.Id))
			{
				if (from != null && transaction.Date < from.Value)
					continue;
				if (to != null && transaction.Date >= to.Value + 86400)
					continue;
				if (type != "" && transaction.Type != type)
					continue;
				JsonObject item = new JsonObject();
				item["transactionId"] = transaction.Id;
				item["type"] = transaction.Type;
				item["date"] = FormatDate(transaction.Date);
				item["amount"] = transaction.Amount;
				item["currency"] = transaction.Currency;
				item["status"] = transaction.Status;
				list.Add(item);
			}
			JsonObject reply = new JsonObject();
			reply["data"] = list;
			return reply;
		}

		/// <summary>The receipt of one of the customer's transactions: label and value pairs.</summary>
		JsonNode TransactionRecipt(Session session, Customer customer, Dictionary<string, string> form)
		{
			long id;
			Transaction transaction = null;
			if (long.TryParse(Field(form, "transactionId"), NumberStyles.None, CultureInfo.InvariantCulture, out id))
				transaction = customer.Transactions.FirstOrDefault(t => t.Id == id && t.Type == Field(form, "type"));
			if (transaction == null)
				return Errors(Text(session, "transactionUnknown"));
			JsonObject data = new JsonObject();
			data[Text(session, "receiptTransaction")] = transaction.Id.ToString(CultureInfo.InvariantCulture);
			data[Text(session, "receiptType")] = Text(session, transaction.Type);
			data[Text(session, "receiptDate")] = FormatDate(transaction.Date);
			data[Text(session, "receiptAmount")] = Money(transaction.Amount) + " " + transaction.Currency;
			data[Text(session, "receiptMethod")] = transaction.Method;
			data[Text(session, "receiptStatus")] = Text(session, transaction.Status);
			data[Text(session, "receiptBalance")] = Money(transaction.BalanceAfter) + " " + transaction.Currency;
			JsonObject reply = new JsonObject();
			reply["data"] = data;
			return reply;
		}
	}
}
