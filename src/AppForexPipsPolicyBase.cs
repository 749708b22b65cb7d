namespace AssemblyCSharp
{
	/// <summary>
	/// A forex distance in whole pips from the entry rate, never negative: a typed value is cut to
	/// whole pips and a negative one taken as 0.
	/// </summary>
	public abstract class AppForexPipsPolicyBase : IGameMoneyChangePolicy
	{
		private decimal mValue;

		protected AppForexPipsPolicyBase(int pips)
		{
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

		public virtual bool IsValid(decimal value)
		{
			return value >= 0M && value == decimal.Truncate(value);
		}
	}
}
