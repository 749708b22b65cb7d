namespace AssemblyCSharp
{
	/// <summary>
	/// The settled positions of one page, one list per product; a product without positions may
	/// be missing.
	/// </summary>
	public class AppExpiredPositionsInnerData : IJsonParsable
	{
		public AppExpiredPositionsInnerData()
		{
		}

		public AppExpiredBinaryPosition[] expiredBinary
		{
			get; private set;
		}

		public AppExpiredBinaryPosition[] expiredLongTerm
		{
			get; private set;
		}

		public AppExpiredBinaryPosition[] expiredPairs
		{
			get; private set;
		}

		public AppExpiredBinaryPosition[] expiredSixtySeconds
		{
			get; private set;
		}
	}
}
