namespace AssemblyCSharp
{
	/// <summary>
	/// A forex trade as the user set it up: the amount and how many pips from the entry rate the
	/// stop loss and the take profit lie.
	/// </summary>
	public class AppForexSelection
	{
		public AppForexSelection(decimal amount, int stopLossPips, int takeProfitPips, int pipTailDigits)
		{
			this.Amount = amount;
			this.StopLossPips = stopLossPips;
			this.TakeProfitPips = takeProfitPips;
			this.PipTailDigits = pipTailDigits;
		}

		public decimal Amount { get; private set; }

		public int StopLossPips { get; private set; }

		public int TakeProfitPips { get; private set; }

		/// <summary>
		/// Decimal places of one pip, e.g. 4 for a pip of 0.0001.
		/// </summary>
		public int PipTailDigits { get; private set; }

		public decimal PipSize
		{
			get
			{
				decimal pip = 1M;
				for (int i = 0; i < PipTailDigits; i++)
				{
					pip /= 10M;
				}
				return pip;
			}
		}
	}
}
