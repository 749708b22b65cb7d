namespace AssemblyCSharp
{
	/// <summary>
	/// The stop loss of a forex position, in pips from the entry rate: never negative, and at most
	/// the pips the stake covers at the game's multiplier.
	/// </summary>
	public class AppForexStopLossPolicy : AppForexPipsPolicyBase
	{
		private AppPlatformForexRule mRule;
		private decimal mMultiplier;

		public AppForexStopLossPolicy(AppMainModel model, AppPlatformForexRule rule, decimal multiplier, int pips) : base(pips)
		{
			this.mRule = rule;
			this.mMultiplier = multiplier;
		}

		public override bool IsValid(decimal value)
		{
			return mRule != null && mMultiplier > 0M && base.IsValid(value);
		}
	}
}
