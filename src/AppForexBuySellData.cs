/*
 * Holds four decimal values describing a forex buy or sell: rate, stop loss, take profit and pip
 * value, all set once by the constructor.
 */
namespace AssemblyCSharp
{
	public class AppForexBuySellData
	{
		public decimal Rate { get; private set; }

		public decimal StopLoss { get; private set; }

		public decimal TakeProfit { get; private set; }

		public decimal PipValue { get; private set; }

		public AppForexBuySellData(decimal rate, decimal stopLoss, decimal takeProfit, decimal pipValue)
		{
			this.Rate = rate;
			this.StopLoss = stopLoss;
			this.TakeProfit = takeProfit;
			this.PipValue = pipValue;
		}
	}
}
