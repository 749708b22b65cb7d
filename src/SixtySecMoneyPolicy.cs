namespace AssemblyCSharp
{
	/// <summary>
	/// The stake of the sixty-second game under one rule: an amount between the rule's minAmount
	/// and maxAmount. A new rule gets a new policy that carries the amount over.
	/// </summary>
	public class SixtySecMoneyPolicy : IGameMoneyChangePolicy
	{
		private AppPlatfrom60SecRule mRule;
		private decimal mValue;

		/// <summary>
		/// The amount starts at price brought inside the rule's limits (0 starts at the minimum).
		/// </summary>
		public SixtySecMoneyPolicy(AppMainModel model, AppPlatfrom60SecRule rule, App60SecondGame game, decimal price)
		{
			this.mRule = rule;
			this.mValue = SetValue(price);
		}

		public decimal GetValue()
		{
			return mValue;
		}

		public decimal SetValue(decimal value)
		{
			mValue = AppBinaryMoneyPolicy.Clamp(value, mRule == null ? null : mRule.minAmount, mRule == null ? null : mRule.maxAmount);
			return mValue;
		}

		public bool IsValid(decimal value)
		{
			return IsInLimits(mRule, value);
		}

		public static bool IsInLimits(AppPlatfrom60SecRule rule, decimal value)
		{
			return AppBinaryMoneyPolicy.IsInLimits(value, rule == null ? null : rule.minAmount, rule == null ? null : rule.maxAmount);
		}
	}
}
