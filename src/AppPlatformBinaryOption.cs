using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A binary option (also long term, pairs and the sixty-second options): the asset, the
	/// trading window as Unix seconds, the payout and the early-close limits in minutes.
	/// </summary>
	public class AppPlatformBinaryOption : AppPlatformOptionBase
	{
		private static readonly DateTime mUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public AppPlatformBinaryOption()
		{
		}

		/// <summary>
		/// True while early close ("buy me out") is suspended for this option.
		/// </summary>
		public bool? bmoSuspended
		{
			get; private set;
		}

		/// <summary>
		/// The expiry as a UTC date; the same instant as endDateTimestamp.
		/// </summary>
		public DateTime? endDate
		{
			get; private set;
		}

		/// <summary>
		/// Unix seconds from which positions may be taken; negative means no start bound.
		/// </summary>
		public long? startDateTimestamp
		{
			get; private set;
		}

		/// <summary>
		/// The expiry in Unix seconds.
		/// </summary>
		public long? endDateTimestamp
		{
			get; private set;
		}

		/// <summary>
		/// Minutes before expiry from which early close is no longer offered.
		/// </summary>
		public long? maxBuyOutTime
		{
			get; private set;
		}

		/// <summary>
		/// Minutes before expiry during which no position may be taken.
		/// </summary>
		public int? noPositionTime
		{
			get; private set;
		}

		/// <summary>
		/// "binary", "longTerm" or "pairs": the product that offers the option.
		/// </summary>
		public string optionType
		{
			get; private set;
		}

		/// <summary>
		/// Smallest investment accepted on the option.
		/// </summary>
		public decimal? minAmount
		{
			get; private set;
		}

		/// <summary>
		/// Largest investment accepted on the option.
		/// </summary>
		public decimal? maxAmount
		{
			get; private set;
		}

		/// <summary>
		/// Payout in percent of the investment when the position ends in the money.
		/// </summary>
		public int? profit
		{
			get; private set;
		}

		/// <summary>
		/// Percent of the investment returned when the position ends out of the money.
		/// </summary>
		public int? loss
		{
			get; private set;
		}

		/// <summary>
		/// An option is usable when it has its id, asset and both bounds, its endDate names the same
		/// second as endDateTimestamp, and a start bound (when there is one) lies before the end.
		/// </summary>
		public bool IsValid()
		{
			if (!id.HasValue || !assetId.HasValue || !startDateTimestamp.HasValue || !endDateTimestamp.HasValue || !endDate.HasValue)
			{
				return false;
			}
			DateTime end = mUnixEpoch.AddSeconds(endDateTimestamp.Value);
			if (Math.Abs((endDate.Value - end).TotalSeconds) >= 1.0)
			{
				return false;
			}
			if (startDateTimestamp.Value >= 0L && startDateTimestamp.Value >= endDateTimestamp.Value)
			{
				return false;
			}
			return true;
		}
	}
}
