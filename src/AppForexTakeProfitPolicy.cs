namespace AssemblyCSharp
{
	/// <summary>
	/// The take profit of a forex position, in whole pips from the entry rate, never negative.
	/// </summary>
	public class AppForexTakeProfitPolicy : AppForexPipsPolicyBase
	{
		public AppForexTakeProfitPolicy(int pips) : base(pips)
		{
		}
	}
}
