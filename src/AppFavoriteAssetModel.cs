using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The user's favourite assets, shown under "my assets". This base keeps them for the session
	/// only; LocalFavoriteAssetModel keeps them on the device.
	/// </summary>
	public class AppFavoriteAssetModel : AppInnerModelBase
	{
		private HashSet<int> mFavorites = new HashSet<int>();

		public AppFavoriteAssetModel(AppMainModel mainModel, string name) : base(mainModel)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public virtual bool GetFavorite(int assetId)
		{
			return mFavorites.Contains(assetId);
		}

		public virtual void SetFavorite(int assetId, bool favorite)
		{
			if (favorite)
			{
				mFavorites.Add(assetId);
			}
			else
			{
				mFavorites.Remove(assetId);
			}
		}
	}
}
