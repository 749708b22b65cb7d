/*
 * Lays out the desk: a background, the asset list, position info, the no-trading panel and the
 * platform container, with matchers that refer to their neighbours. It listens to asset selections
 * and uses each selection's reason to show the no-trading panel with a caption, or to fade the
 * platform container in or out. A platform change triggers an asset refresh, and the desk's
 * visibility enters or exits the current platform.
 */
using System;

using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIContainerDesk : GUILayoutPanel, IMVCItem
    {
        private GUIImage mBackground;

        public GUIContainerDesk(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_Desk)
        {

            AddChild(mBackground = new GUIImage(app, "Fill", app.Resources.DeskBackground.Name));
            AddChild(AssetTypeContainer = new GUIAssetTypeContainer(app));
            AssetTypeContainer.OverrideMatcher = new AppDeskMatcher(
                new GameCustomAnchorMatcher(new Vector2(0, 0)),
                new GameCustomAnchorMatcher(new Vector2(0, 0)),
                new GameCustomAnchorMatcher(new Vector2(1, 1)),
                new GameCustomAnchorMatcher(new Vector2(0, 0)));

            AddChild(PositionInfoContainer = new GUIContainerPositionInfo(app));
            PositionInfoContainer.OverrideMatcher = new AppDeskMatcher(
                    new GameCustomAnchorMatcher(new Vector2(0, 0)),
                    new GameCustomAnchorMatcher(new Vector2(0, 0)),
                    new GameCustomAnchorMatcher(new Vector2(1, 1)),
                    new GameCustomAnchorMatcher(new Vector2(1, 1)));
            AddChild(NoTradingLayout = new GUINoTradingLayout(app, AppLayoutNames.Unity_Container_Platform));
            // This matcher is built from the asset-list and position-info matchers, so those must
            // be assigned first; the platform container in turn reuses this one.
            NoTradingLayout.OverrideMatcher = new AppDeskMatcher(
                    new GameCustomAnchorMatcher(new Vector2(0, 0)),
                    AssetTypeContainer.OverrideMatcher,
                    PositionInfoContainer.OverrideMatcher,
                    new GameCustomAnchorMatcher(new Vector2(1, 0)));

            AddChild(PlatfromContainer = new GUIContainerPlatform(app));

            PlatfromContainer.OverrideMatcher = new AppDeskMatcher(
                    new GameCustomAnchorMatcher(new Vector2(0, 0)),
                    NoTradingLayout.OverrideMatcher,
                    NoTradingLayout.OverrideMatcher,
                    new GameCustomAnchorMatcher(new Vector2(1, 0)));
            PlatfromContainer.OnPlatformChanged += RefreshAssets;
            OnVisibleChanged += VisibleChanged;
            // Starting at alpha 0 makes the first selection that allows trading run the appear
            // animation and TurnOn.
            PlatfromContainer.Alpha = 0;

        }

        public GUIAssetTypeContainer AssetTypeContainer { get; private set; }
        public GUIContainerPositionInfo PositionInfoContainer { get; private set; }
        public GUIContainerPlatform PlatfromContainer { get; private set; }
        public GUINoTradingLayout NoTradingLayout { get; private set; }

        public void Initialize() {
            Game.Model.AssetSelectionModel.AssetSelectionChanged += OnAssetSelect;
        }

        private void OnAssetSelect(AssetSelectionModelItemData selection) {
            // A null selection leaves both panels as they are.
            if (selection == null) {
                return;
            }

            NoTradingLayout.Visible = selection.NoTradingType != String.Empty;
            if (selection.NoTradingType == String.Empty)
            {
                // The alpha thresholds keep the animations from restarting: at alpha 1 a trading
                // selection does nothing, and at alpha 0 a no-trading selection only updates the
                // caption.
                if (PlatfromContainer.Alpha < 0.1f)
                {
                    PlatfromContainer.StartAnimation(Game.CreateAnimation(Game.Resources.GraphApear.PopAnimation));
                    PlatfromContainer.TurnOn();
                }
            }
            else
            {
                if (PlatfromContainer.Alpha > 0.9f)
                {
                    PlatfromContainer.StartAnimation(Game.CreateAnimation(Game.Resources.GraphApear.PopBackAnimation));
                    PlatfromContainer.ShutDown();
                }

                // These reasons match the ones built in GUIAssetTypeContainer.SelectAsset; any
                // other reason leaves the caption unchanged.
                if (selection.NoTradingType == "NoTrading")
                {
                    NoTradingLayout.SetCaption(Game.NativeTerms.downloadApp.NoTradingCaption);
                }
                else if (selection.NoTradingType == "CategoryEmpty")
                {
                    NoTradingLayout.SetCaption(Game.NativeTerms.downloadApp.NoTradingCategoryCation);
                }
            }
        }

        private void VisibleChanged()
        {
            if (PlatfromContainer != null)
            {
                // Showing the desk enters the current platform; hiding it exits the platform,
                // which clears that platform's slots.
                PlatfromContainer.SetActive(Visible);
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
        }

        public void RefreshAssets()
        {
            AssetTypeContainer.RefreshAssets();
        }

        /// <summary>
        /// Matches the EventHandler signature so it can be attached to OnPlatformChanged.
        /// </summary>
        public void RefreshAssets(object sender, EventArgs args)
        {
            RefreshAssets();
        }

    }
}
