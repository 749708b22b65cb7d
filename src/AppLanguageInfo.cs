namespace AssemblyCSharp
{
	/// <summary>
	/// A language the platform offers: its key (e.g. "en") and the drawable of its flag.
	/// </summary>
	public class AppLanguageInfo
	{
		public AppLanguageInfo(string key, string drawableName)
		{
			Key = key;
			DrawableName = drawableName;
		}

		public string Key
		{
			get; private set;
		}

		public string DrawableName
		{
			get; private set;
		}
	}
}
