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
			this.mValue = Clamp(rule, price);
		}

		public decimal GetValue()
		{
			return mValue;
		}

		public decimal SetValue(decimal value)
		{
			mValue = Clamp(mRule, value);
			return mValue;
		}

		public bool IsValid(decimal value)
		{
			return IsInLimits(mRule, value);
		}

		/// <summary>
		/// Positive and inside the rule's limits; a limit the rule does not set does not apply.
		/// </summary>
		public static bool IsInLimits(AppPlatfrom60SecRule rule, decimal value)
		{
			if (value <= 0M)
			{
				return false;
			}
			if (rule == null)
			{
				return true;
			}
			if (rule.minAmount.HasValue && value < rule.minAmount.Value)
			{
				return false;
			}
			if (rule.maxAmount.HasValue && value > rule.maxAmount.Value)
			{
				return false;
			}
			return true;
		}

		private static decimal Clamp(AppPlatfrom60SecRule rule, decimal value)
		{
			if (value < 0M)
			{
				value = 0M;
			}
			if (rule != null)
			{
				if (rule.minAmount.HasValue && value < rule.minAmount.Value)
				{
					value = rule.minAmount.Value;
				}
				if (rule.maxAmount.HasValue && value > rule.maxAmount.Value)
				{
					value = rule.maxAmount.Value;
				}
			}
			return value;
		}
	}
}
