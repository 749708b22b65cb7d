// Stand-in for the trading platform's servers: the records the platform keeps in memory
// (customers, cards, transactions, sessions, options, sixty-second rules and positions).
using System;
using System.Collections.Generic;

namespace PlatformServer
{
	public class Customer
	{
		public long Id;
		public string Email;
		public string Password;
		public string FirstName;
		public string LastName;
		public string Phone;
		public string Country;
		public string Currency;
		public string Birthday;
		public decimal Balance;
		public string RegulationStatus;
		public Dictionary<string, bool> AbuseCancel = new Dictionary<string, bool>();
		public List<Card> Cards = new List<Card>();
		public List<Transaction> Transactions = new List<Transaction>();
	}

	public class Card
	{
		public int FundId;
		public int CardType;
		public string CardNum;
		public int ExpMonth;
		public string ExpYear;
		public string FirstName;
		public string LastName;
		public string Country;
		public string State;
		public string Address;
		public string City;
		public string PostCode;
		public string Phone;
	}

	public class Transaction
	{
		public long Id;
		public string Type;
		public long Date;
		public decimal Amount;
		public string Currency;
		public string Status;
		public string Method;
		public decimal BalanceAfter;
	}

	public class Session
	{
		public string Id;
		public long? CustomerId;
		public string Lang;
		public string Captcha;
		public long LastSeen;
	}

	public class OptionSchedule
	{
		public string Game;
		public int[] Assets;
		public int IntervalMinutes;
		public int Count;
		public int Profit;
		public int Loss;
		public int NoPositionTimeMinutes;
		public int MaxBuyOutTimeMinutes;
		public int NoRolloverTimeMinutes;
		public decimal MinAmount;
		public decimal MaxAmount;
	}

	/// <summary>An option of the binary products (binary, longTerm, pairs), or a sixty-second rule.</summary>
	public class Option
	{
		public long Id;
		public string Game;
		public int AssetId;
		public long Start;
		public long End;
		public OptionSchedule Schedule;
		public decimal MinAmount;
		public decimal MaxAmount;
		public int Profit;
		public int Loss;

		/// <summary>Last second at which positions may be taken.</summary>
		public long LastPositionTime
		{
			get { return Schedule == null ? End : End - Schedule.NoPositionTimeMinutes * 60; }
		}
	}

	public class Position
	{
		public long Id;
		public long CustomerId;
		public string Game;
		public long OptionId;
		public int AssetId;
		public string Direction;
		public decimal Amount;
		public decimal Rate;
		public long Taken;
		public long Expiry;
		public int Profit;
		public int Loss;
		public string Status = "open";
		public decimal? ExpiryRate;
		public decimal Payout;
		public long? Closed;

		public bool IsOpen
		{
			get { return Status == "open"; }
		}
	}
}
