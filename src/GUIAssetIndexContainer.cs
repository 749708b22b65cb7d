using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The asset index page: every asset of the platform with its category and whether it trades
	/// now (by its trading sessions and the platform's time). The page can be entered once the
	/// platform data holds assets; while it is shown the trading state is refreshed every minute.
	/// </summary>
	public class GUIAssetIndexContainer : GUILayoutPanel, IPageTabItem
	{
		private const float RefreshSeconds = 60f;

		/// <summary>
		/// The layout document of a row: the asset's view (icon and name) and its state.
		/// </summary>
		public const string RowLayoutName = "Unity_Layout_Asset_Index_Row";

		private GUILabel mCaption;
		private GUIScrollList mAssets;
		private bool mActive;
		private float mLastRefresh;

		public GUIAssetIndexContainer(PrivotiaApplicationBase app, string layoutName) : base(app, layoutName)
		{
			AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Screen_Caption, string.Empty, app.Resources.MainCaptionFont));
			mCaption.Alignment = TextAnchor.MiddleLeft;
			mCaption.SetResourceText(app.NativeTerms.downloadApp.MainScreenIconAssetIndex);
			AddChild(mAssets = new GUIScrollList(app, AppLayoutNames.Unity_Scrollable_Area));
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
		/// One row per asset with an id and a name, in the platform's order: its view, category and
		/// state.
		/// </summary>
		private void FillAssets()
		{
			mLastRefresh = Time.realtimeSinceStartup;
			List<GUIComponent> rows = new List<GUIComponent>();
			if (CanEnter())
			{
				IPlatformConnection connection = Game.Model.Connection;
				DateTime now = connection.Time.UtcNow;
				foreach (AppPlatformAssetData asset in connection.PlatformData.data.assets)
				{
					if (asset == null || !asset.id.HasValue || asset.name == null)
					{
						continue;
					}
					GUILayoutPanel row = new GUILayoutPanel(Game, asset.name, RowLayoutName);
					GUIAssetView view = new GUIAssetView(Game, AppLayoutNames.Unity_AssetView_Binary);
					row.AddChild(view);
					view.FillFromAssetData(asset);
					GUILabel state = new GUILabel(Game, AppLayoutNames.Unity_Label_Text, RowText(connection, asset, now), Game.Resources.AssetRowFont);
					state.Alignment = TextAnchor.MiddleLeft;
					row.AddChild(state);
					row.Tag = asset;
					rows.Add(row);
				}
			}
			mAssets.SetItems(rows, true);
		}

		/// <summary>
		/// "category | state": the category is the term of the asset's type; a closed asset shows
		/// the no-trading caption, an open one the trade term.
		/// </summary>
		private string RowText(IPlatformConnection connection, AppPlatformAssetData asset, DateTime utcNow)
		{
			GameResourceManager resources = Game.ResourceManager;
			string category = asset.type == null ? string.Empty : resources.InternalGetStringResource(asset.type);
			string state = IsTrading(connection.GetAssetDataById(asset.id.Value), utcNow)
				? resources.InternalGetStringResource(Game.NativeTerms.downloadApp.MainScreenTrade)
				: resources.InternalGetStringResource(Game.NativeTerms.downloadApp.NoTradingCaption);
			return category + " | " + state;
		}

		/// <summary>
		/// An asset trades when one of its sessions holds the given time.
		/// </summary>
		private static bool IsTrading(AppPlatformAssetEntry entry, DateTime utcNow)
		{
			if (entry == null || entry.TradingTime == null)
			{
				return false;
			}
			foreach (AppPlatformTradingTime time in entry.TradingTime)
			{
				if (time != null && time.IsTradingAt(utcNow))
				{
					return true;
				}
			}
			return false;
		}
	}
}
