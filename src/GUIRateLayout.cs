using System;
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The rate row of the rollover and double-up dialogs: the asset, the position's side and the
	/// live rate of its stream, with the arrow of the last move.
	/// </summary>
	public class GUIRateLayout : GUIFractionLayoutPanel
	{
		private GUILabel mAsset;
		private GUILabel mDirection;
		private GUILabel mRate;
		private GUIImage mArrow;
		private GameStreamingAsset mStream;

		public GUIRateLayout(PrivotiaApplicationBase app, string name)
			: base(app, name, AppLayoutNames.Unity_Asset_Info)
		{
			AddChildAt(mAsset = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.AssetRowCaptionFont), 0f, 0f, 0.4f, 1f);
			AddChildAt(mDirection = new GUILabel(app, AppLayoutNames.Unity_Label_Text, string.Empty, app.Resources.AssetRowFont), 0.4f, 0f, 0.2f, 1f);
			AddChildAt(mArrow = new GUIImage(app, AppLayoutNames.Unity_Icon, null), 0.6f, 0.25f, 0.05f, 0.5f);
			AddChildAt(mRate = new GUILabel(app, AppLayoutNames.Unity_Label_Data, string.Empty, app.Resources.AssetRowFont), 0.65f, 0f, 0.35f, 1f);
			mAsset.Alignment = TextAnchor.MiddleLeft;
			mDirection.Alignment = TextAnchor.MiddleCenter;
			mRate.Alignment = TextAnchor.MiddleRight;
		}

		/// <summary>
		/// Follows the stream (already started by the dialog); the previous stream is let go.
		/// </summary>
		public void FillFromData(GameStreamingAsset asset, GamePositionDirection direction)
		{
			if (mStream != null)
			{
				mStream.AssetUpdated -= AssetUpdated;
			}
			mStream = asset;
			mDirection.SetResourceText(direction == GamePositionDirection.Put ? Game.NativeTerms.mobileApps.put : Game.NativeTerms.mobileApps.call);
			if (asset == null)
			{
				mAsset.Text = string.Empty;
				mRate.Text = string.Empty;
				mArrow.DrawableName = null;
				return;
			}
			AppPlatformAssetData data = Game.Model.GetAssetById(asset.AssetIntId);
			mAsset.Text = data != null ? data.name : asset.AssetName;
			asset.AssetUpdated += AssetUpdated;
			ShowRate(asset.CurrentRate);
		}

		/// <summary>
		/// Delivers the stream's points, since the dialogs do not update it.
		/// </summary>
		protected override void Update()
		{
			base.Update();
			if (mStream != null)
			{
				mStream.Update();
			}
		}

		private void AssetUpdated(object sender, GameAssetData.AssetChangeEventArgs e)
		{
			ShowRate(e.Rate);
		}

		private void ShowRate(decimal? rate)
		{
			if (!rate.HasValue)
			{
				mRate.Text = "N/A";
				mArrow.DrawableName = null;
				return;
			}
			mRate.Text = rate.Value.ToString(CultureInfo.InvariantCulture);
			int status = mStream == null ? 0 : mStream.GetLastRateStatus();
			if (status > 0)
			{
				mArrow.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Green_AssetArrow.Name;
			}
			else if (status < 0)
			{
				mArrow.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Red_AssetArrow.Name;
			}
			else
			{
				mArrow.DrawableName = Game.Resources.SpriteSheetCommon.Unity_Grey_AssetArrow.Name;
			}
		}
	}
}
