namespace AssemblyCSharp
{
	/// <summary>
	/// Per product, whether the customer lost the right to cancel a just-taken position.
	/// </summary>
	public class AppAbuseCancelData : IJsonParsable
	{
		public AppAbuseCancelData()
		{
		}

		public bool? longTerm
		{
			get; private set;
		}

		public bool? pairs
		{
			get; private set;
		}
	}
}
