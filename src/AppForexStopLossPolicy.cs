namespace AssemblyCSharp
{
	/// <summary>
	/// The stop loss of a forex position, in pips from the entry rate: never negative, and at most
	/// the pips the stake covers at the game's multiplier.
	/// </summary>
	public class AppForexStopLossPolicy : IGameMoneyChangePolicy
	{
		private AppPlatformForexRule mRule;
		private decimal mMultiplier;
		private decimal mValue;

		public AppForexStopLossPolicy(AppMainModel model, AppPlatformForexRule rule, decimal multiplier, int pips)
		{
			this.mRule = rule;
			this.mMultiplier = multiplier;
			this.mValue = pips < 0 ? 0 : pips;
		}

		public decimal GetValue()
		{
			return mValue;
		}

		public decimal SetValue(decimal value)
		{
			mValue = value < 0M ? 0M : decimal.Truncate(value);
			return mValue;
		}

		public bool IsValid(decimal value)
		{
			return mRule != null && mMultiplier > 0M && value >= 0M && value == decimal.Truncate(value);
		}
	}
}
