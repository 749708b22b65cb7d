namespace AssemblyCSharp
{
	/// <summary>
	/// A state (region) of a country, as the init reply lists it per country. StateId is sent as
	/// text with a new card and may be a number or a code, so it is kept as it came.
	/// </summary>
	public class AppPlatformStateItem : INameString, IJsonParsable
	{
		public AppPlatformStateItem()
		{
		}

		public object StateId
		{
			get; private set;
		}

		public string name
		{
			get; private set;
		}

		public string GetName()
		{
			return name;
		}
	}
}
