/*
 * Builds the positions area of the account screens. A tab strip offers open positions, expired
 * positions and expired rates, and one inner screen swaps its content to match the chosen tab. The
 * inner screen keeps a mode string and a selected game id. Selecting a game, a position refresh
 * from the connection, or a tab switch fills the open or expired list for that game according to
 * the mode. In open mode it also shows estimated profits, recomputed on a timer in Update.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIMainPositionsContainer : GUIMultiselectContainer
    {


        private GUINotificationPositionsScreenLayout mNotifications;

        public GUIPositionsContainerScreen mInnerScreen { get; private set; }


        public GUIMainPositionsContainer(PrivotiaApplicationBase app, string name) : base(app, name)
        {
            // ItemSelected uses mInnerScreen, so CreateMultiSelectComponents must already have
            // created it before this call selects the open tab.
            MultiSelect.SelectAndInvoke("openPositions");
            AddChild(mNotifications = new GUINotificationPositionsScreenLayout(app, AppLayoutNames.Unity_Multiselect_Tabs_Left));
        }

        protected override IGUIMultiSelectItem[] CreateMultiSelectItems()
        {
            var font = Game.Resources.MainPositionsContainerFont;
            return new IGUIMultiSelectItem[]
            {
                new ButtonMultiSelectItem("openPositions",Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom.Name,Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom_Active.Name,Game.NativeTerms.mobileApps.openPositions, font),
                new ButtonMultiSelectItem("expiredPositions",Game.Resources.SpriteSheetCommon.Unity_Button_TAB_middle.Name,Game.Resources.SpriteSheetCommon.Unity_Button_TAB_middle_Active.Name, Game.NativeTerms.mobileApps.expiredPositions, font),
                new ButtonMultiSelectItem("expiredRates",Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom.Name,Game.Resources.SpriteSheetCommon.Unity_Button_TAB_top_bottom_Active.Name, Game.NativeTerms.downloadApp.expiredRatesCaption, font, true)
            };
        }

        /// <summary>
        /// Any id other than openPositions and expiredRates falls through to the expired view,
        /// which covers expiredPositions.
        /// </summary>
        protected override void ItemSelected(MultiSelectItemSelectedEventArgs e)
        {
            mInnerScreen.Visible = true;

            if (e.Id == "openPositions")
            {
                mInnerScreen.SetOpen();
            }
            else if (e.Id == "expiredRates")
            {
                mInnerScreen.SetRates();
            }
            else
            {
                mInnerScreen.SetExpired();
            }
        }

        protected override GUIComponent[] CreateMultiSelectComponents()
        {
            var matcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0f, 0f), true), new GameCustomAnchorMatcher(new Vector2(0f, 0f), true), new GameCustomAnchorMatcher(new Vector2(1f, 1f)), new GameCustomAnchorMatcher(new Vector2(1f, 1f)));
            // The inner screen is returned as the only component and is also kept in mInnerScreen,
            // so ItemSelected can switch its mode.
            var res = new GUIComponent[] { mInnerScreen = new GUIPositionsContainerScreen(this.Game, AppLayoutNames.Unity_Myaccount_Layout) };
            mInnerScreen.OverrideMatcher = matcher;
            return res;
        }



    }

    public class GUIPositionsContainerScreen : GUICaptionPanel
    {

        public GUIOpenPositionContainer mOpenContainer { get; private set; }

        private GUIGameMultiSelect mGameSelection;
        private GUIExpiredPositionsContainer mExpiredContainer;
        private GUIExpiredRatesContainer mRatesContainer;
        private GUIProfitsContainer mProfits;

        private string mCurrentGame;
        private float mLastTimeLayoutRequest;
        /// <summary>
        /// Holds "open", "expired" or "rates". itemSelected and PositionDataRefresh branch on it.
        /// </summary>
        private string mMode = "open";

        private TimedAccumilator mPositionUpdater = new TimedAccumilator(0.4f);

        public GUIPositionsContainerScreen(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Open_Position_Screen, app.NativeTerms.mobileApps.openPositions)
        {
            AddChild(mGameSelection = new GUIGameMultiSelect(app, AppLayoutNames.Unity_Multiselect_Platforms_expired));
            mGameSelection.Wrap = true;




            AddChild(mOpenContainer = new GUIOpenPositionContainer(app, AppLayoutNames.Unity_Open_Positions_Big, AppLayoutNames.Unity_Open_Positions_Big));

            mGameSelection.OverrideMatcher = new GameRelativeDistanceMatcher(this.Game.ResourceManager);

            // One matcher instance is shared by the open, expired and rates containers.
            var matcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0f, 0f)),
                new GameCustomAnchorMatcher(new Vector2(0f, 0f)), new GameCustomAnchorMatcher(new Vector2(1f, 1f)),
                new GameCustomAnchorMatcher(new Vector2(1f, 1f)));

            mCaption.OverrideMatcher = new GameCustomAnchorMatcher(new Vector2(0f, -1f));
            // The expired and rates containers are created here but not added as children.
            // SetExpired and SetRates add them when their mode is entered.
            mExpiredContainer = new GUIExpiredPositionsContainer(app, AppLayoutNames.Unity_Expired_Positions_Big, AppLayoutNames.Unity_Expired_Positions_Big);
            mExpiredContainer.OverrideMatcher = matcher;
            mRatesContainer = new GUIExpiredRatesContainer(app, AppLayoutNames.Unity_Expired_Positions_Big, AppLayoutNames.Unity_Expired_Positions_Big, false);
            mRatesContainer.OverrideMatcher = matcher;

            mOpenContainer.OverrideMatcher = matcher;

            mGameSelection.OnItemSelected += itemSelected;

            // Selecting the first game while the mode is still "open" fills the open list right
            // away through itemSelected.
            mGameSelection.SelectAndInvoke(0);

            // A position refresh from the connection reloads the open list for the current game,
            // and other modes ignore it.
            Game.Model.Connection.OnPositionDataRefresh += PositionRefreshEvent;

            AddChild(mProfits = new GUIProfitsContainer(app,AppLayoutNames.Unity_Container_Profits));


        }




        protected override void Update()
        {
            base.Update();

            // Estimated profits are recomputed only when the accumulator reports true, and only
            // while the profits panel is visible.
            if (mPositionUpdater.Update())
            {
                if (mProfits.Visible)
                {
                    var profits = mOpenContainer.GetEstimatedProfits();
                    mProfits.SetProfits(mCurrentGame, profits);
                }
            }

            // Asks the game selection to lay itself out again once more than one second of real
            // time has passed since the last request.
            if (Time.realtimeSinceStartup - mLastTimeLayoutRequest > 1f)
            {
                mLastTimeLayoutRequest = Time.realtimeSinceStartup;
                mGameSelection.RequestLayout();
            }

        }


        protected override void OnInheritedVisiblityChanged()
        {
            base.OnInheritedVisiblityChanged();
        }



        /// <summary>
        /// The id is stored even when null, and a null id then stops here. Otherwise the game is
        /// loaded into the list for the current mode. In rates mode nothing is loaded.
        /// </summary>
        private void itemSelected(object sender, MultiSelectItemSelectedEventArgs e)
        {
            mCurrentGame = e.Id;

            if (mCurrentGame == null)
                return;

            if (mMode == "open")
            {
                mOpenContainer.FillList(mCurrentGame);
            }
            else if (mMode == "expired")
            {
                mExpiredContainer.SelectGame(mCurrentGame);
            }
        }

        public void PositionRefreshEvent(object sender, EventArgs args)
        {
            PositionDataRefresh();
        }


        public void PositionDataRefresh()
        {
            if (mCurrentGame == null)
                return;
            if (mMode == "open")
            {
                mOpenContainer.FillList(mCurrentGame);
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
            PositionDataRefresh();
        }


        /// <summary>
        /// Each mode switch removes the other modes' containers, changes the layout, then adds its
        /// own. Only open mode adds the profits panel.
        /// </summary>
        public void SetOpen()
        {
            mMode = "open";
            mGameSelection.Visible = true;
            mCaption.SetResourceText(Game.NativeTerms.mobileApps.openPositions);
            RemoveChild(mExpiredContainer);
            RemoveChild(mRatesContainer);
            ChangeLayout(AppLayoutNames.Unity_Open_Position_Screen);
            AddChild(mOpenContainer);
            AddChild(mProfits);
            if (mCurrentGame != null)
            {
                mOpenContainer.FillList(mCurrentGame);
            }
        }

        /// <summary>
        /// The profits panel is removed here, so the Update profit refresh stops reaching it in
        /// this mode.
        /// </summary>
        public void SetExpired()
        {
            mMode = "expired";
            mGameSelection.Visible = true;
            mCaption.SetResourceText(Game.NativeTerms.mobileApps.expiredPositions);
            RemoveChild(mOpenContainer);
            RemoveChild(mRatesContainer);
            RemoveChild(mProfits);
            ChangeLayout(AppLayoutNames.Unity_Expired_Position_Screen);
            AddChild(mExpiredContainer);
            if (mCurrentGame != null)
            {
                mExpiredContainer.SelectGame(mCurrentGame);
            }
        }

        /// <summary>
        /// Rates do not depend on the selected game, so the game selection is hidden and the rates
        /// container is refreshed directly.
        /// </summary>
        public void SetRates()
        {
            mMode = "rates";
            mGameSelection.Visible = false;
            mCaption.SetResourceText(Game.NativeTerms.downloadApp.expiredRatesCaption);
            RemoveChild(mOpenContainer);
            RemoveChild(mExpiredContainer);
            RemoveChild(mProfits);
            ChangeLayout(AppLayoutNames.Unity_Expired_Position_Screen);
            AddChild(mRatesContainer);
            mRatesContainer.Refresh();
        }
    }

}
