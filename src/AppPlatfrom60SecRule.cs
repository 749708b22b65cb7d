using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A sixty-second trading rule of one asset: positions are taken under it until endTime, with
	/// an investment between minAmount and maxAmount and the payout in percent.
	/// </summary>
	public class AppPlatfrom60SecRule : AppPlatformOptionBase
	{
		public AppPlatfrom60SecRule()
		{
		}

		/// <summary>
		/// UTC time the rule stops taking positions.
		/// </summary>
		public DateTime? endTime
		{
			get; private set;
		}

		public decimal? minAmount
		{
			get; private set;
		}

		public decimal? maxAmount
		{
			get; private set;
		}

		public int? profit
		{
			get; private set;
		}
	}
}
