namespace AssemblyCSharp
{
	/// <summary>
	/// A news feed the reader offers: its shown name and the address of its syndication document.
	/// </summary>
	public class AppSyndicationDataObject : INameString, IJsonParsable
	{
		public string Name
		{
			get; private set;
		}

		public string Url
		{
			get; private set;
		}

		public string GetName()
		{
			return Name;
		}
	}
}
