using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Banking history. Built with the filter (From, To, TransactionType: "", "deposit" or
	/// "withdrawal") it is the request, and the reply's records fill Transactions; each record is
	/// itself an AppTransactionHistoryData filled from JSON (transactionId, type, amount, currency,
	/// date, status).
	/// </summary>
	public class AppTransactionHistoryData : IJsonParsable
	{
		/// <summary>
		/// For the JSON parser (one record of the reply).
		/// </summary>
		public AppTransactionHistoryData()
		{
		}

		public AppTransactionHistoryData(DateTime? from, DateTime? to, string transactionType)
		{
			From = from;
			To = to;
			TransactionType = transactionType ?? string.Empty;
		}

		public DateTime? From
		{
			get; private set;
		}

		public DateTime? To
		{
			get; private set;
		}

		/// <summary>
		/// The type asked for; empty for all transactions.
		/// </summary>
		public string TransactionType
		{
			get; private set;
		}

		/// <summary>
		/// The records of the reply, newest first; null until the reply arrives or on error.
		/// </summary>
		public AppTransactionHistoryData[] Transactions
		{
			get; set;
		}

		/// <summary>
		/// Error text of a failed request; null on success.
		/// </summary>
		public string Errors
		{
			get; set;
		}

		public long? transactionId
		{
			get; private set;
		}

		/// <summary>
		/// "deposit" or "withdrawal".
		/// </summary>
		public string type
		{
			get; private set;
		}

		public decimal? amount
		{
			get; private set;
		}

		public string currency
		{
			get; private set;
		}

		/// <summary>
		/// UTC time of the transaction.
		/// </summary>
		public DateTime? date
		{
			get; private set;
		}

		public string status
		{
			get; private set;
		}
	}
}
