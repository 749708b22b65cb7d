using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// The terms of one language: the "mobileApps" and "downloadApp" groups as typed objects, and
	/// the whole reply (AllTerms) so that terms the typed groups do not name are kept too. The
	/// application's own instance is the term-key table, each term holding its own name.
	/// </summary>
	public class AppPlatformTerms : IJsonParsable
	{
		public AppPlatformMobileTerms mobileApps;

		public AppPlatformDownloadTerms downloadApp;

		public AppPlatformTerms()
		{
		}

		/// <summary>
		/// The reply the groups were read from; null for the term-key table.
		/// </summary>
		public JsonData AllTerms
		{
			get; private set;
		}
	}
}
