namespace AssemblyCSharp
{
	/// <summary>
	/// A country of the init reply: its id, shown name and telephone prefix.
	/// </summary>
	public class AppPlatformCountryObject : INameString, IJsonParsable
	{
		public AppPlatformCountryObject()
		{
		}

		public int? id
		{
			get; private set;
		}

		public string name
		{
			get; private set;
		}

		/// <summary>
		/// International dialling prefix as digits, e.g. "44".
		/// </summary>
		public string prefix
		{
			get; private set;
		}

		public string GetName()
		{
			return name;
		}
	}
}
