using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Builds the live rate streams the charts and rate labels follow, each with the asset's
	/// recent history from the history service.
	/// </summary>
	public class AppGraphDataModel : AppInnerModelBase
	{
		/// <summary>
		/// How far back the history of a new stream reaches.
		/// </summary>
		public static readonly TimeSpan HistorySpan = TimeSpan.FromMinutes(10);

		private GameHistoryApi mHistory;

		public AppGraphDataModel(AppMainModel mainModel) : base(mainModel)
		{
		}

		/// <summary>
		/// The streamer's feed of an asset.
		/// </summary>
		private static string FeedId(int assetId)
		{
			return "feed_asset_" + assetId;
		}

		/// <summary>
		/// A stream of the request's asset, not yet started (the caller runs OnStart), whose
		/// history is on its way; null without an asset id or before the streamer knows the label.
		/// </summary>
		public GameStreamingAsset RequestStreamingGraphData(AppGraphDataRequest request)
		{
			if (request == null || request.Asset == null || !request.Asset.id.HasValue)
			{
				return null;
			}
			GameStreamingAssetManager manager = MainModel.Connection.StreamingAssets;
			if (manager == null)
			{
				return null;
			}
			int assetId = request.Asset.id.Value;
			GameStreamingAsset stream = manager.Create(assetId, FeedId(assetId), request.PlatformName);
			if (stream == null)
			{
				return null;
			}
			if (mHistory == null)
			{
				mHistory = new GameHistoryApi(MainModel.App);
			}
			mHistory.GetHistory(MainModel.Time.UtcNow - HistorySpan, stream);
			return stream;
		}
	}
}
