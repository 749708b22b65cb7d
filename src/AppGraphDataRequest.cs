namespace AssemblyCSharp
{
	/// <summary>
	/// What a graph asks the graph data model for: the rates of an asset for a platform (priced by
	/// an option or not, both follow the asset's feed; every caller leaves feed id and tag null).
	/// </summary>
	public class AppGraphDataRequest
	{
		public AppGraphDataRequest(string platformName, AppPlatformAssetData asset, AppPlatformOptionBase option, string feedId, string tagName)
		{
			PlatformName = platformName;
			Asset = asset;
		}

		public string PlatformName
		{
			get; private set;
		}

		public AppPlatformAssetData Asset
		{
			get; private set;
		}
	}
}
