using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An open position on a binary option (binary, long term and pairs share it): the option it
	/// was taken on, the rate and amount, and the direction ("call" or "put").
	/// </summary>
	public class AppBinaryPlatformPosition : AppPlatformPositionBase
	{
		public AppBinaryPlatformPosition()
		{
		}

		public long? optionId
		{
			get; private set;
		}

		public int? assetId
		{
			get; private set;
		}

		/// <summary>
		/// Unix time in seconds when the position was taken; also the list's sort key.
		/// </summary>
		public long? dateTimestamp
		{
			get; private set;
		}

		public decimal? amount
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

		public override bool IsValid()
		{
			return id.HasValue
			&& optionId.HasValue
			&& assetId.HasValue
			&& dateTimestamp.HasValue
			&& rate.HasValue
			&& amount.HasValue
			&& position != null;
		}

		public override DateTime GetTakenTime()
		{
			return FromUnixSeconds(dateTimestamp.GetValueOrDefault());
		}
	}
}
