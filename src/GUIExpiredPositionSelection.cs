using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Filter bar of the expired positions and expired rates: the day to list from and the asset
	/// ("all assets" or one). Each change raises Requery.
	/// </summary>
	public class GUIExpiredPositionSelection : GUILayoutPanel
	{
		private string mGameName;
		private bool mFilling;

		public GUIExpiredPositionSelection(PrivotiaApplicationBase app, string name)
			: base(app, name, AppLayoutNames.Unity_Combo_Container_expired)
		{
			// The combos follow the bar, which is as narrow as the desk's positions column or as wide
			// as the positions page.
			DefaultMatcher = new GameStretchMatcher();

			this.AddChild(From = GUICalendarDropDown.CreateDefaultWhite(app, AppLayoutNames.Unity_Calendar_Dropdown));
			Style(app, From.InnerItem, app.NativeTerms.downloadApp.BankingHistoryFrom);
			From.ItemSelected += FromSelected;

			this.AddChild(Asset = GUICombobox.CreateDefaultFormWhite(app, AppLayoutNames.Unity_Combo_dropdown));
			Style(app, Asset.InnerItem, app.NativeTerms.mobileApps.asset);
			Asset.InnerItem.Selected.Alignment = TextAnchor.MiddleLeft;
			Asset.AutoList = false;
			Asset.ItemSelected += AssetSelected;

			// The asset list follows the platform data and the terms ("all assets").
			app.Model.Connection.OnPlatformReady += (sender, e) => FillAssets();
			app.Model.Connection.OnLanguageChanged += (sender, e) => FillAssets();
		}

		/// <summary>
		/// A combo's caption shows the term centred and wrapped, in the banking history's fonts.
		/// </summary>
		private static void Style(PrivotiaApplicationBase app, GUIComboboxInnerItem item, string captionTerm)
		{
			item.Caption.SetResourceText(captionTerm);
			item.Caption.Alignment = TextAnchor.MiddleCenter;
			item.Caption.WordWrap = true;
			item.Caption.TextClip = true;
			item.Caption.SetFontInfo(app.Resources.BankingHistoryComboCaptionFont);
			item.Selected.SetFontInfo(app.Resources.BankingHistoryComboSelectedFont);
		}

		public event Action Requery;

		public GUICalendarDropDown From { get; private set; }

		/// <summary>
		/// The asset combo; an item's Tag is its AppPlatformAssetData, null for "all assets".
		/// </summary>
		public GUICombobox Asset { get; private set; }

		/// <summary>
		/// The combos already spread over the bar, whatever its width: only the layout is redone.
		/// </summary>
		public void AlignCenter()
		{
			RequestLayout();
		}

		/// <summary>
		/// Lists only the assets the game has options on.
		/// </summary>
		public void SelectGame(string gameName)
		{
			mGameName = gameName;
			FillAssets();
		}

		/// <summary>
		/// "All assets" first, then the platform's assets (of the selected game, when one is
		/// selected) by name. The selection goes back to "all assets".
		/// </summary>
		private void FillAssets()
		{
			List<KeyValuePair<object, string>> items = new List<KeyValuePair<object, string>>();
			items.Add(new KeyValuePair<object, string>(null, Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.downloadApp.tradeAllAssetsCategory)));
			List<AppPlatformAssetData> assets = new List<AppPlatformAssetData>(AssetsOfGame());
			assets.Sort((a, b) => string.Compare(a.name, b.name, StringComparison.OrdinalIgnoreCase));
			foreach (AppPlatformAssetData asset in assets)
			{
				items.Add(new KeyValuePair<object, string>(asset, asset.name));
			}
			// Refilling is not a change of the user's filter, so it raises no Requery.
			mFilling = true;
			try
			{
				Asset.Items.SetItems(ListItemCreator.FromStrings(Game, items, Game.Resources.BankingHistorySelectionComboFontWhite), true);
				Asset.SelectedIndex = 0;
			}
			finally
			{
				mFilling = false;
			}
		}

		private IEnumerable<AppPlatformAssetData> AssetsOfGame()
		{
			AppPlatformData platform = Game.Model.Connection.PlatformData;
			if (platform == null || platform.data == null || platform.data.assets == null)
			{
				yield break;
			}
			GameLogicBase logic = Game.Model.GetGameLogic(mGameName);
			HashSet<int> withOptions = null;
			if (logic != null && logic.OptionFilter != null)
			{
				withOptions = new HashSet<int>(logic.OptionFilter.AssetIdsWithOptions());
			}
			foreach (AppPlatformAssetData asset in platform.data.assets)
			{
				if (asset == null || !asset.id.HasValue || asset.name == null)
				{
					continue;
				}
				if (withOptions != null && !withOptions.Contains(asset.id.Value))
				{
					continue;
				}
				yield return asset;
			}
		}

		private void FromSelected(DateTime? date)
		{
			if (Requery != null)
			{
				Requery();
			}
		}

		private void AssetSelected(object sender, GameItemSelectedEventArgs e)
		{
			if (!mFilling && Requery != null)
			{
				Requery();
			}
		}
	}
}
