namespace AssemblyCSharp
{
	/// <summary>
	/// The take profit of a forex position, in whole pips from the entry rate, never negative.
	/// </summary>
	public class AppForexTakeProfitPolicy : IGameMoneyChangePolicy
	{
		private decimal mValue;

		public AppForexTakeProfitPolicy(int pips)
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

		public bool IsValid(decimal value)
		{
			return value >= 0M && value == decimal.Truncate(value);
		}
	}
}
