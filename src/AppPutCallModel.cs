namespace AssemblyCSharp
{
	/// <summary>
	/// The traders' choice: the share of call positions among all traders of an asset, as the
	/// platform data reports it.
	/// </summary>
	public class AppPutCallModel : AppInnerModelBase
	{
		public AppPutCallModel(AppMainModel mainModel) : base(mainModel)
		{
		}

		/// <summary>
		/// The call share from 0 to 100 of the asset as the latest platform data has it (the put
		/// share is the rest); null when the platform does not report one. Values outside 0..100
		/// are brought inside.
		/// </summary>
		public float? GetCallPercent(AppPlatformAssetData asset)
		{
			if (asset == null || !asset.id.HasValue)
			{
				return null;
			}
			AppPlatformAssetData current = MainModel.GetAssetById(asset.id.Value) ?? asset;
			if (!current.callPercent.HasValue)
			{
				return null;
			}
			int percent = current.callPercent.Value;
			if (percent < 0)
			{
				percent = 0;
			}
			if (percent > 100)
			{
				percent = 100;
			}
			return percent;
		}
	}
}
