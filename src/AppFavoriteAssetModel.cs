namespace AssemblyCSharp
{
	/// <summary>
	/// The user's favourite assets, shown under "my assets" (LocalFavoriteAssetModel keeps them on
	/// the device).
	/// </summary>
	public abstract class AppFavoriteAssetModel : AppInnerModelBase
	{
		protected AppFavoriteAssetModel(AppMainModel mainModel, string name) : base(mainModel)
		{
		}

		public abstract bool GetFavorite(int assetId);

		public abstract void SetFavorite(int assetId, bool favorite);
	}
}
