namespace AssemblyCSharp
{
	/// <summary>
	/// A settled binary (long term, pairs, 60 seconds) position with the option it was taken on:
	/// the rate taken, the expiry rate, the amount invested and the amount paid back.
	/// </summary>
	public class AppExpiredBinaryPosition : AppExpiredPositionBase
	{
		public AppExpiredBinaryPosition()
		{
		}

		public long? id
		{
			get; private set;
		}

		public int? assetId
		{
			get; private set;
		}

		/// <summary>
		/// "call" or "put".
		/// </summary>
		public string position
		{
			get; private set;
		}

		public decimal? amount
		{
			get; private set;
		}

		public decimal? rate
		{
			get; private set;
		}

		public decimal? expiryRate
		{
			get; private set;
		}

		/// <summary>
		/// Amount paid back at expiry (0 when the position ended out of the money with no refund).
		/// </summary>
		public decimal? payout
		{
			get; private set;
		}

		/// <summary>
		/// Unix seconds when the position was taken.
		/// </summary>
		public long? dateTimestamp
		{
			get; private set;
		}

		public AppPlatformBinaryOption ExpiredOption
		{
			get; private set;
		}

		/// <summary>
		/// Every field is required and the option must itself be valid, because the caller tags
		/// the option with the game as well.
		/// </summary>
		public override bool IsValid()
		{
			return id.HasValue
			&& assetId.HasValue
			&& (position == "call" || position == "put")
			&& amount.HasValue
			&& rate.HasValue
			&& expiryRate.HasValue
			&& payout.HasValue
			&& dateTimestamp.HasValue
			&& ExpiredOption != null
			&& ExpiredOption.IsValid();
		}
	}
}
