using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// One trading session of an asset: the asset trades from startDate until endDate (UTC). An
	/// asset may have several sessions.
	/// </summary>
	public class AppPlatformTradingTime : IJsonParsable
	{
		public AppPlatformTradingTime()
		{
		}

		public int? assetId
		{
			get; private set;
		}

		public DateTime? startDate
		{
			get; private set;
		}

		public DateTime? endDate
		{
			get; private set;
		}

		/// <summary>
		/// True when the given UTC time lies inside the session (start included, end excluded).
		/// </summary>
		public bool IsTradingAt(DateTime utcTime)
		{
			if (!startDate.HasValue || !endDate.HasValue)
			{
				return false;
			}
			return startDate.Value <= utcTime && utcTime < endDate.Value;
		}
	}
}
