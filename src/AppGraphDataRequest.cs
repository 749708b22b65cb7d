namespace AssemblyCSharp
{
	/// <summary>
	/// What a graph asks the graph data model for: the rates of an asset, priced by an option of a
	/// platform when Option is set (without an option the asset's plain feed). FeedId and TagName
	/// override the feed id and the listener tag the model would otherwise derive; null means
	/// derive them.
	/// </summary>
	public class AppGraphDataRequest
	{
		public AppGraphDataRequest(string platformName, AppPlatformAssetData asset, AppPlatformOptionBase option, string feedId, string tagName)
		{
			PlatformName = platformName;
			Asset = asset;
			Option = option;
			FeedId = feedId;
			TagName = tagName;
		}

		public string PlatformName
		{
			get; private set;
		}

		public AppPlatformAssetData Asset
		{
			get; private set;
		}

		public AppPlatformOptionBase Option
		{
			get; private set;
		}

		public string FeedId
		{
			get; private set;
		}

		public string TagName
		{
			get; private set;
		}
	}
}
