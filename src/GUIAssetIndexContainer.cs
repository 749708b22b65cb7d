using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The asset index page: every asset of the platform under its category, faded while it does
	/// not trade (by its trading sessions and the platform's time). The page can be entered once the
	/// platform data holds assets; while it is shown the trading state is refreshed every minute.
	/// </summary>
	public class GUIAssetIndexContainer : GUILayoutPanel, IPageTabItem
	{
		private const float RefreshSeconds = 60f;

		private const float FadedAlpha = 0.3f;

		private GUILabel mCaption;
		private GUIScrollList mAssets;
		private bool mActive;
		private float mLastRefresh;

		public GUIAssetIndexContainer(PrivotiaApplicationBase app, string layoutName) : base(app, layoutName)
		{
			AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Screen_Caption, string.Empty, app.Resources.MainCaptionFont));
			mCaption.Alignment = TextAnchor.MiddleLeft;
			mCaption.SetResourceText(app.NativeTerms.downloadApp.MainScreenIconAssetIndex);
			AddChild(mAssets = new GUIScrollList(app, AppLayoutNames.Unity_ScrollList_Assets));
		}

		/// <summary>
		/// True when the platform is ready and its data lists at least one asset.
		/// </summary>
		public bool CanEnter()
		{
			IPlatformConnection connection = Game.Model.Connection;
			if (connection == null || !connection.IsPlatformReady)
			{
				return false;
			}
			AppPlatformData platform = connection.PlatformData;
			return platform != null && platform.data != null && platform.data.assets != null && platform.data.assets.Length > 0;
		}

		public void Enter()
		{
			mActive = true;
			FillAssets();
		}

		public void Exit()
		{
			mActive = false;
		}

		protected override void Update()
		{
			base.Update();
			if (mActive && Time.realtimeSinceStartup - mLastRefresh >= RefreshSeconds)
			{
				FillAssets();
			}
		}

		/// <summary>
		/// The assets with an id and a name, grouped by category (a caption row with the term of
		/// the type, then the assets in the platform's order); an asset that does not trade now
		/// is shown faded.
		/// </summary>
		private void FillAssets()
		{
			mLastRefresh = Time.realtimeSinceStartup;
			List<GUIComponent> rows = new List<GUIComponent>();
			if (CanEnter())
			{
				IPlatformConnection connection = Game.Model.Connection;
				DateTime now = connection.Time.UtcNow;
				List<string> types = new List<string>();
				Dictionary<string, List<GUIComponent>> groups = new Dictionary<string, List<GUIComponent>>();
				foreach (AppPlatformAssetData asset in connection.PlatformData.data.assets)
				{
					if (asset == null || !asset.id.HasValue || asset.name == null)
					{
						continue;
					}
					string type = asset.type ?? string.Empty;
					if (!groups.ContainsKey(type))
					{
						types.Add(type);
						groups[type] = new List<GUIComponent>();
					}
					GUIAssetView row = new GUIAssetView(Game, AppLayoutNames.Unity_AssetView_Binary);
					row.FillFromAssetData(asset);
					row.Alpha = OptionFilterBase.IsMarketOpen(connection, asset.id.Value, now) ? 1f : FadedAlpha;
					groups[type].Add(row);
				}
				foreach (string type in types)
				{
					GUILabel caption = new GUILabel(Game, type, string.Empty, Game.Resources.AssetRowCaptionFont);
					caption.SetResourceText(type);
					caption.Alignment = TextAnchor.MiddleLeft;
					rows.Add(caption);
					rows.AddRange(groups[type]);
				}
			}
			mAssets.SetItems(rows, true);
		}
	}
}
