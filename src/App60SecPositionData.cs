namespace AssemblyCSharp
{
	/// <summary>
	/// The customer reply's sixty-second positions of one rule: the rule id and its open positions.
	/// </summary>
	public class App60SecPositionData : IJsonParsable
	{
		public App60SecPositionData()
		{
		}

		public long? ruleId
		{
			get; private set;
		}

		public App60SecPlatformPosition[] positions
		{
			get; private set;
		}
	}
}
