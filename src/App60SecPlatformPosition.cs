using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A sixty-second position: the reply of the take-position action and an entry of the open
	/// list. The rule it was taken under is known before the reply arrives, so the constructor
	/// takes it; a ruleId in the reply replaces it.
	/// </summary>
	public class App60SecPlatformPosition : AppPlatformPositionBase
	{
		/// <summary>
		/// For the JSON parser (positions listed by the customer reply).
		/// </summary>
		public App60SecPlatformPosition()
		{
		}

		public App60SecPlatformPosition(long ruleId)
		{
			this.ruleId = ruleId;
		}

		public long? ruleId
		{
			get; private set;
		}

		public int? assetId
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

		/// <summary>
		/// UTC time the position was opened.
		/// </summary>
		public DateTime? startDate
		{
			get; private set;
		}

		/// <summary>
		/// UTC time the position expires.
		/// </summary>
		public DateTime? endDate
		{
			get; private set;
		}

		/// <summary>
		/// The position id as text (the key of the open list's countdowns); empty without an id.
		/// </summary>
		public string PositionIdString
		{
			get
			{
				return GetId();
			}
		}

		/// <summary>
		/// A position needs its id, rate and a start before its end; the countdown is computed
		/// from the two dates.
		/// </summary>
		public override bool IsValid()
		{
			return id.HasValue
			&& ruleId.HasValue
			&& assetId.HasValue
			&& rate.HasValue
			&& startDate.HasValue
			&& endDate.HasValue
			&& startDate.Value < endDate.Value;
		}

		public override DateTime GetTakenTime()
		{
			return startDate.GetValueOrDefault();
		}
	}
}
