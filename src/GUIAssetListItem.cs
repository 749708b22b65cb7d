using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A row of the desk's asset list: the asset's flag and name, and the favourite toggle that
	/// puts the asset under "my assets".
	/// </summary>
	public class GUIAssetListItem : GUIFractionLayoutPanel
	{
		private GameLogicBase mLogic;
		private GUIImage mBackground;
		private GUIAssetView mView;
		private GUIButton mFavorite;

		public GUIAssetListItem(PrivotiaApplicationBase app, GameLogicBase logic, AppPlatformAssetData asset)
			: base(app, AppLayoutNames.Unity_Asset_Info, AppLayoutNames.Unity_Asset_Info)
		{
			mLogic = logic;
			AssetData = asset;
			Tag = asset;
			AddChildAt(mBackground = new GUIImage(app, FillName, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name), 0f, 0f, 1f, 1f);
			AddChildAt(mView = new GUIAssetView(app, AppLayoutNames.Unity_AssetView_Binary), 0f, 0f, 0.85f, 1f);
			AddChildAt(mFavorite = new GUIButton(app, AppLayoutNames.Unity_Icon_btn,
			                                     app.Resources.SpriteSheetCommon.Unity_Open_account_check_empty.Name,
			                                     app.Resources.SpriteSheetCommon.Unity_Open_account_check_Full.Name), 0.87f, 0.25f, 0.1f, 0.5f);
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			mView.FillFromAssetData(asset);
			mFavorite.Toogle(IsFavorite());
			mFavorite.OnClick += FavoriteClick;
			SetBackground(false);
		}

		public AppPlatformAssetData AssetData { get; private set; }

		/// <summary>
		/// Whether the user marked the asset as a favourite (false without a game or asset id).
		/// </summary>
		public bool IsFavorite()
		{
			if (mLogic == null || AssetData == null || !AssetData.id.HasValue || mLogic.FavoriteAssets == null)
			{
				return false;
			}
			return mLogic.FavoriteAssets.GetFavorite(AssetData.id.Value);
		}

		/// <summary>
		/// The selected row is shown with its background, the others without.
		/// </summary>
		public void SetBackground(bool selected)
		{
			mBackground.Visible = selected;
		}

		/// <summary>
		/// Flips the favourite and filters the list again, so "my assets" follows at once.
		/// </summary>
		private void FavoriteClick()
		{
			if (mLogic == null || AssetData == null || !AssetData.id.HasValue || mLogic.FavoriteAssets == null)
			{
				return;
			}
			bool favorite = !IsFavorite();
			mLogic.FavoriteAssets.SetFavorite(AssetData.id.Value, favorite);
			mFavorite.Toogle(favorite);
			GUIScrollList list = Parent as GUIScrollList;
			if (list != null)
			{
				list.InvokeFilter();
			}
		}
	}
}
