namespace AssemblyCSharp
{
	/// <summary>
	/// An entry of the customer reply's ldoPositions list: a position on a virtual option.
	/// </summary>
	public class AppPlatformldoPositions : IJsonParsable
	{
		public AppPlatformldoPositions()
		{
		}

		public long? id
		{
			get; private set;
		}

		public long? optionId
		{
			get; private set;
		}
	}
}
