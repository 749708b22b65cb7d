namespace AssemblyCSharp
{
	/// <summary>
	/// Reply of the expired-positions request: one page of settled positions, per product, in data.
	/// </summary>
	public class AppExpiredPositionsObject : IJsonParsable
	{
		public AppExpiredPositionsObject()
		{
		}

		public AppExpiredPositionsInnerData data
		{
			get; private set;
		}
	}
}
