/*
 * Lists the tradable assets of the selected game and filters them through a combobox that serves
 * both as category picker and as free-text search box. RefreshAssets takes the first selected game
 * and gathers its tradable assets; RefreshCombo rebuilds the category entries and restores the
 * previous one, and UpdateList then rebuilds the list items, reapplies the filter and selects an
 * item automatically. Every selection is raised through AssetSelected, carrying either the chosen
 * asset or an empty placeholder whose reason is "NoTrading" or "CategoryEmpty". Filter text and
 * category names are lowercased before any comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIAssetTypeContainer : GUIBackgroundLayoutPanel, IAssetSelectionInput, IMVCItem, IAssetSelectionView, IViewBase
    {
        public class OnAssetSelectEventArgs : EventArgs
        {
            public OnAssetSelectEventArgs(String str)
            {
                Str = str;
            }

            public String Str { get; set; }
        }

        public event Action<Object> IndexSelected;

        private long mSelectedAssetId = -1;
        private string mLastType = null;
        /// <summary>
        /// Often the lazy sequence from GetTreadableAssets, so each enumeration (FirstOrDefault,
        /// foreach, list building) runs the tradable query again.
        /// </summary>
        private IEnumerable<AppPlatformAssetData> mAssets = null;
        /// <summary>
        /// Lowercased category keys; the HashSet merges duplicate asset types into one combobox
        /// entry.
        /// </summary>
        private HashSet<String> mTypes = new HashSet<string>();

        /// <summary>
        /// Maps a lowercased localized category term back to its key, which lets DoFilter tell a
        /// picked category from typed search text.
        /// </summary>
        private Dictionary<String, string> mReverseTypes = new Dictionary<string, string>();

        private GameLogicBase mCurrentGameLogic = null;
        /// <summary>
        /// After DoFilter at most one of mFilter and mTypeFilter is non-null.
        /// </summary>
        private string mFilter = null;
        private string mTypeFilter = null;
        /// <summary>
        /// The list item currently highlighted and reported through AssetSelected.
        /// </summary>
        private GUIComponent mLastSelectedAsset = null;

        private GUIScrollList AssetList { get; set; }
        public GUICombobox Combobox { get; private set; }
        public bool FavoriteOnly { get; set; }

        public GUIAssetTypeContainer(PrivotiaApplicationBase app)
            : base(app,
            AppLayoutNames.Unity_Container_Assets_Info, AppLayoutNames.Unity_Container_Assets_Info,
            app.Resources.SpriteSheetCommon.Unity_Black_bg.Name)
        {
            DefaultMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
            AddChild(AssetList = new GUIScrollList(app, AppLayoutNames.Unity_ScrollList_Assets));

            AddChild(Combobox = new GUICombobox(app, AppLayoutNames.Unity_Combo_Asset_Type));
            Combobox.AutoClose = true;
            Combobox.ItemSelected += selected;
            Combobox.InnerItem.Selected.ToogleLabel(false);
            Combobox.InnerItem.Selected.TextChanged += TextChanged;
            Combobox.InnerItem.Selected.DoneEditing += TextChanged;
            Combobox.InnerItem.Selected.EmptyText = app.NativeTerms.downloadApp.tradeAllAssetsCategory;
            Combobox.InnerItem.Selected.SetFontInfo(app.Resources.AssetTypeSelectedFont);
            AssetList.OnItemSelected += assetListSelected;
            AssetList.Filter += Filter;
            AssetList.OverrideMatcher = new AppDeskMatcher(
                new GameCustomAnchorMatcher(new Vector2(0, 0)),
                new GameCustomAnchorMatcher(new Vector2(0, 0)),
                new GameCustomAnchorMatcher(new Vector2(1, 1)),
                new GameCustomAnchorMatcher(new Vector2(1, 1)));

        }

        /// <summary>
        /// Setting result.Value to true marks the item as filtered out; items without asset data
        /// are always filtered out. A type filter takes precedence, and text search applies only
        /// when no category is chosen.
        /// </summary>
        private void Filter(GUIScrollList.FilterItemResult result)
        {
            GUIAssetListItem item = result.Component as GUIAssetListItem;
            AppPlatformAssetData asset = item.AssetData;
            result.Value = asset == null;
            if (asset == null)
            {
                return;
            }
            if (mTypeFilter != null)
            {
                // The all-assets category filters nothing out.
                if (mTypeFilter == Game.NativeTerms.downloadApp.tradeAllAssetsCategory.ToLower())
                {
                    return;
                }
                // The my-assets category keeps favorites only, whatever their type.
                if (mTypeFilter == Game.NativeTerms.downloadApp.MainScreenMyAssets.ToLower())
                {
                    if (!item.IsFavorite())
                    {
                        result.Value = true;
                    }
                    return;
                }
                
                
                // Example: filter "forex" keeps an asset of type "Forex"; an asset with a null
                // type is kept under every category.
                if (asset.type != null && asset.type.ToLower() != mTypeFilter)
                {
                    result.Value = true;
                }
                return;
            }
            
            if (mFilter != null)
            {
                
                // Plain substring match on the lowercased name; mFilter is already lowercase, so
                // typing "gol" matches "Gold".
                if (!asset.name.ToLower().Contains(mFilter))
                {
                    result.Value = true;
                }
            }
        }

        /// <summary>
        /// Example: empty text clears both filters; text equal to a localized category term sets
        /// the type filter to that term's key; any other text, such as "gold", becomes a name
        /// search.
        /// </summary>
        void DoFilter()
        {
            string selectedText = Combobox.InnerItem.Selected.Text.ToLower();
            GameLogger.DebugLog("filter line", selectedText);
            if (selectedText == null || selectedText.Length ==0)
            {
                GameLogger.DebugLog("filter ","set empty");
                mFilter = null;
                mTypeFilter = null;
                AssetList.InvokeFilter();
                return;
            }

            string newType;
            if (mReverseTypes.TryGetValue(selectedText, out newType))
            {
                GameLogger.DebugLog("filter ", "set type");
                mTypeFilter = newType;
                mFilter = null;
                AssetList.InvokeFilter();
                return;
            }
            GameLogger.DebugLog("filter ", "set string");
            mFilter = selectedText;
            mTypeFilter = null;
            AssetList.InvokeFilter();
        }

        void TextChanged(object sender, EventArgs e)
        {
            DoFilter();
        }

        #region IAssetSelectionInput Members

        public event Action<AssetSelectionModelItemData> AssetSelected;

        public event Action<GameLogicBase, AssetSelectionModelItemData> AssetFavoriteChanged;


        public void Open()
        {
            
        }

        public void Close()
        {
            
        }

        public void Initialize()
        {
            // Login, logout, initialization and platform readiness all lead to the same full
            // refresh.
            Game.Model.GameSelectionModel.PostSelectedGameChanged += SelectedGameChanged;
            Game.Model.Connection.OnInitialized += PlatformReady;
            Game.Model.Connection.OnPlatformReady += PlatformReady;
            Game.Model.Connection.OnLoggedIn += delegate(object sender, PlatformLoggedInEventArgs e) { RefreshAssets(); };
            Game.Model.Connection.OnLoggedOut += delegate(object sender, EventArgs e) { RefreshAssets(); };
            Game.TermsLoaded += OnLanguageChanged;
        }

        private void PlatformReady(object sender, EventArgs args)
        {
            RefreshAssets();
        }

        /// <summary>
        /// Yields nothing when no game is selected or the game is not tradable; with FavoriteOnly
        /// set, only assets the game marks as favorite pass.
        /// </summary>
        private IEnumerable<AppPlatformAssetData> GetTreadableAssets()
        {
            if (mCurrentGameLogic != null) {

                if (!mCurrentGameLogic.IsTradable())
                {
                    yield break;
                }
                foreach (AppPlatformAssetData asset in mCurrentGameLogic.OptionFilter.TradableAssets())
                {
                    if (!FavoriteOnly)
                    {
                        yield return asset;
                    }
                    else if (mCurrentGameLogic.FavoriteAssets.GetFavorite(asset.id.Value))
                    {
                        yield return asset;
                    }
                }
            }
        }
        private void SelectedGameChanged(object position, GameLogicBase logic)
        {
        }

        public void RefreshAssets()
        {
            // Only the first selected game is used; with none, mCurrentGameLogic becomes null and
            // the list ends up empty.
            mCurrentGameLogic = Game.Model.GameSelectionModel.SelectedGames.FirstOrDefault();
            SetAssets(GetTreadableAssets());
        }

        

        private void assetListSelected(object sender, GameItemSelectedEventArgs args)
        {
            GameLogger.DebugLog("asset selected");
            SelectAsset(args.Item);
        }

        private AssetSelectionModelItemData AssetSelectionFromComponent(GUIComponent comp)
        {
            GUIAssetListItem item = (GUIAssetListItem)comp;
            AppPlatformAssetData asset = item.AssetData;
            // A real asset goes out with selection id 0 and an empty reason; GUIContainerDesk
            // reads an empty reason as trading available.
            return new AssetSelectionModelItemData(0, asset, item.IsFavorite(), String.Empty);
        }

        void selected(object sender, GameItemSelectedEventArgs args)
        {
            UpdateList();
        }

        private void SetAssets(IEnumerable<AppPlatformAssetData> assets)
        {
            mAssets = assets;
            RefreshCombo();
        }

        private void ValidateSelection()
        {
        }

        /// <summary>
        /// Clears the previous highlight unless the same item is chosen again, then highlights the
        /// new one; AssetSelected is raised on every call, even when nothing changed.
        /// </summary>
        private void SelectAsset(GUIComponent selected)
        {
            if (mLastSelectedAsset != null)
            {
                if (selected == null || mLastSelectedAsset != selected)
                {
                    ((GUIAssetListItem)mLastSelectedAsset).SetBackground(false);
                }
            }
            if (selected != null)
            {
                ((GUIAssetListItem)selected).SetBackground(true);
            }
            mLastSelectedAsset = selected;
            string noTradingType = "NoTrading";
            // Example: assets exist but the filter hides them all, so the reason is
            // "CategoryEmpty"; with no assets at all it stays "NoTrading".
            if (mAssets != null && mAssets.FirstOrDefault() != null && mLastSelectedAsset == null)
            {
                noTradingType = "CategoryEmpty";
            }
            AssetSelectionModelItemData asset;
            if (selected != null)
            {
                asset = AssetSelectionFromComponent(selected);
            }
            else
            {
                asset = new AssetSelectionModelItemData(null, null, false, noTradingType);
            }
            if (AssetSelected != null)
            {
                AssetSelected(asset);
            }
        }

        #endregion

        /// <summary>
        /// The filter is reapplied before auto-selection so that AutomaticSelectAsset sees which
        /// items are visible.
        /// </summary>
        public void UpdateList()
        {
            if (mAssets == null)
            {
                // Replacing the lazy source with an empty array keeps the list builder from
                // receiving null.
                mAssets = new AppPlatformAssetData[0];
            }


            AssetList.ScrollAmount = 0;
            AssetList.SetItems(ListItemCreator.PopulateListWithAssetItems(Game, mCurrentGameLogic, mAssets), true);
            DoFilter();

            AutomaticSelectAsset();
            ValidateSelection();
        }

        /// <summary>
        /// Items are recreated by UpdateList, so the previous selection is found again by asset id;
        /// it is kept if it is still visible, otherwise the first visible item is chosen, or none.
        /// </summary>
        private void AutomaticSelectAsset()
        {
            if (AssetList.Count == 0)
            {
                SelectAsset(null);
                return;
            }
            if (mLastSelectedAsset != null && AssetListGuiById(((GUIAssetListItem)mLastSelectedAsset).AssetData.id.Value) != null
                && !AssetListGuiById(((GUIAssetListItem)mLastSelectedAsset).AssetData.id.Value).FilterData)
            {
                SelectAsset(AssetListGuiById(((GUIAssetListItem)mLastSelectedAsset).AssetData.id.Value));
                return;
            }
            GUIComponent firstVisible = null;
            foreach(GUIComponent component in AssetList) {
                if(!component.FilterData) {
                    firstVisible = component;
                    break;
                }
            }
            SelectAsset(firstVisible);
        }

        /// <summary>
        /// Returns the first list item whose asset id matches; components that are not asset items
        /// are skipped.
        /// </summary>
        private GUIComponent AssetListGuiById(long id)
        {
            return AssetList.Where(gui => (gui is GUIAssetListItem) &&
                ((GUIAssetListItem)gui).AssetData.id.Value == id).FirstOrDefault();
        }

        /// <summary>
        /// The Tag's string form, or an empty string when there is no component or no tag.
        /// </summary>
        string GetMetaString(GUIComponent comp)
        {
            string data = string.Empty;
            if (comp != null && comp.Tag != null)
            {
                data = comp.Tag.ToString();
            }
            return data;
        }

        /// <summary>
        /// Picks the first combobox item whose tag matches; when none matches it falls back to
        /// index 0.
        /// </summary>
        private void SetComboItem(string data)
        {
            int selected = 0;
            int current = 0;
            foreach (GUIComponent c in Combobox.Items)
            {
                if (GetMetaString(c) == data)
                {
                    selected = current;
                    break;
                }
                current++;
            }
            Combobox.SelectedIndex = selected;
        }
       
        /// <summary>
        /// Category names depend on language, so they are rebuilt; while the panel is hidden, the
        /// selection for the current position is also cleared.
        /// </summary>
        private void OnLanguageChanged()
        {
            RefreshCombo();
            if (!this.InheritedVisible)
            {
                Game.Model.AssetSelectionModel.SelectForCurrentPosition(null);
            }
        }

        /// <summary>
        /// Both key and localized term are lowercased; when two keys share one term, the later key
        /// replaces the earlier in mReverseTypes.
        /// </summary>
        void AddType(string key)
        {
            key = key.ToLower();
            string term = Game.ResourceManager.InternalGetStringResource(key).ToLower();
            mTypes.Add(key);
            mReverseTypes[term] = key;
        }

        /// <summary>
        /// Does nothing until a game has been picked; the current category tag is read before the
        /// entries are rebuilt so it can be restored afterward.
        /// </summary>
        void RefreshCombo()
        {
            if (mCurrentGameLogic == null)
            {
                return;
            }
            string current = GetMetaString(Combobox.SelectedItem);
            mTypes.Clear();
            mReverseTypes.Clear();

            // The all-assets and my-assets categories are always present, in addition to one entry
            // per distinct asset type.
            AddType(Game.NativeTerms.downloadApp.tradeAllAssetsCategory);
            AddType(Game.NativeTerms.downloadApp.MainScreenMyAssets);
            if (mAssets != null)
            {
                foreach (AppPlatformAssetData asset in mAssets)
                {
                    // An asset with no type adds no category; it shows under every one.
                    if (asset.type != null)
                        AddType(asset.type);
                }
            }

            Combobox.Items.SetItems(ListItemCreator.FromStrings(Game, mTypes), true);
            // The index is brought into range before SetComboItem, which then sets it to the
            // remembered category or to 0.
            if (Combobox.SelectedIndex == -1 && Combobox.Items.Count > 0)
            {
                Combobox.SelectedIndex = 0;
            }
            if (Combobox.SelectedIndex >= Combobox.Items.Count)
            {
                Combobox.SelectedIndex = 0;
            }
            SetComboItem(current);

            // The list is rebuilt last so that items, filter and auto-selection reflect the new
            // assets and categories.
            UpdateList();
            if (!this.InheritedVisible)
            {
                Game.Model.AssetSelectionModel.SelectForCurrentPosition(null);
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
        }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
        }
    }
}
