/*
 * Implements a three-tab panel for a player's positions: open positions with a running profit
 * estimate, expired positions, and expired rates, plus a game selector. A tab change in
 * PositionSelected decides which of the three stacked containers is visible, and the expired and
 * rates tabs are only allowed when the connection is logged in. The chosen game is kept in
 * CurrentGame and passed to the open or expired container, whichever is showing. Initialize must
 * be called after construction to pick the starting game and to subscribe to game-change and login
 * events. Update then pushes the open container's profit total into the profits strip each frame.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    /// <summary>
    /// Owns all child containers and acts as the go-between for the tab selector, the game selector
    /// and the model's events.
    /// </summary>
    public class GUIContainerPositionInfo : GUIBackgroundLayoutPanel, IPositionDataInput, IMVCItem, IPositionDataView, IViewBase
    {
        /// <summary>
        /// Tab selector whose item ids "open", "expired" and "rates" are the values
        /// PositionSelected branches on.
        /// </summary>
        public GUIMultiSelect Positions;

        public GUIGameMultiSelect Games;

        /// <summary>
        /// Name of the selected game; it stays null until SetGame runs, and FillList and the
        /// refresh handlers do nothing while it is null.
        /// </summary>
        public string CurrentGame;

        public GUIOpenPositionContainer mOpen { get; private set; }

        private GameLogicBase mGameLogic;

        private GUIExpiredRatesContainer mRates;

        private GUIExpiredPositionsContainer mExpired;

        private GUIProfitsContainer mProfits;

        private IGUIMultiSelectItem[] PositionMultiSelectItems;

        private TimedAccumilator mPositionUpdater = new TimedAccumilator(0.4f);

        public GUIContainerPositionInfo(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_AllPositions, AppLayoutNames.Unity_Container_AllPositions, app.Resources.SpriteSheetCommon.Unity_Black_bg.Name)
        {
            GameFontInfo positionsFont = app.Resources.BottomPositionContainerFont;
            GameFontInfo positionInfoOptionsFont = app.Resources.PositionInfoOptionsFont;
            // The ids given here must match the strings tested in PositionSelected, or a tab falls
            // into the rates branch.
            PositionMultiSelectItems =
                new IGUIMultiSelectItem[]
                {
                    new ButtonMultiSelectItem("open",
                                              app.Resources.SpriteSheetCommon.Unity_Position_Tab.Name,
                                              app.Resources.SpriteSheetCommon.Unity_Position_Tab_Active.Name,
                                              app.NativeTerms.mobileApps.openPositions,
                                              positionsFont),
                    new ButtonMultiSelectItem("expired",
                                              app.Resources.SpriteSheetCommon.Unity_Position_Tab_Middle.Name,
                                              app.Resources.SpriteSheetCommon.Unity_Position_Tab_Active_Middle.Name,
                                              app.NativeTerms.mobileApps.expiredPositions,
                                              positionsFont),
                    new ButtonMultiSelectItem("rates",
                            app.Resources.SpriteSheetCommon.Unity_Position_Tab.Name,
                            app.Resources.SpriteSheetCommon.Unity_Position_Tab_Active.Name,
                            app.NativeTerms.downloadApp.expiredRatesCaption,
                            positionsFont,
                            true)
                };
            // The as-cast skips any item that is not a ButtonMultiSelectItem, so only button tabs
            // get centred text and the small tab layout.
            foreach (IGUIMultiSelectItem item in PositionMultiSelectItems)
            {
                ButtonMultiSelectItem button = item as ButtonMultiSelectItem;
                if (button != null)
                {
                    button.Alignment = TextAnchor.MiddleCenter;
                    button.TextLayoutName = AppLayoutNames.Unity_Small_TabBTN_Layout;
                }
            }

            this.AddChild(Games = new GUIGameMultiSelect(app, AppLayoutNames.Unity_Multiselect_Platforms_expired));
            Games.Wrap = true;
            Games.OverrideMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
            // One matcher anchored from (0,0) to (1,1) is shared by the open, expired and rates
            // containers, so all three fill the same area and PositionSelected shows only one at a
            // time.
            var lrTopMatcher = new AppDeskMatcher(new GameCustomAnchorMatcher(new Vector2(0, 0)), new GameCustomAnchorMatcher(new Vector2(0, 0)),
                                                  new GameCustomAnchorMatcher(new Vector2(1, 1)), new GameCustomAnchorMatcher(new Vector2(1, 1)));

            this.AddChild(mExpired = new GUIExpiredPositionsContainer(app, AppLayoutNames.Unity_Container_Position_expired));
            mExpired.AlignCenter();
            mExpired.IsMain = true;
            mExpired.OverrideMatcher = lrTopMatcher;
            mExpired.Visible = false;
            this.AddChild(mRates = new GUIExpiredRatesContainer(app, AppLayoutNames.Unity_Container_Expired_Rates, true));
            mRates.OverrideMatcher = lrTopMatcher;
            mRates.Visible = false;
            mRates.IsMain = true;
            this.AddChild(mOpen = new GUIOpenPositionContainer(app, AppLayoutNames.Unity_Container_Position_Info));
            mOpen.OverrideMatcher = lrTopMatcher;
            mOpen.IsMain = true;
            this.AddChild(Positions = new GUIMultiSelect(app, AppLayoutNames.Unity_Multiselect_Tabs_expired, PositionMultiSelectItems));
            this.AddChild(this.mProfits = new GUIProfitsContainer(app, AppLayoutNames.Unity_Container_Profits));

            // Handlers are attached before "open" is set as the starting tab.
            Games.OnItemSelected += GameSelected;
            Positions.OnItemSelected += PositionSelected;
            Positions.SelectedItem = "open";
        }

        private void PositionSelected(object sender, MultiSelectItemSelectedEventArgs args)
        {
            // In every branch exactly one of mOpen, mExpired and mRates is made visible, and the
            // profits strip is shown only together with mOpen.
            if (args.Id == "open")
            {
                // mOpen must be visible before FillList is called, because FillList returns at
                // once while mOpen is hidden.
                this.mOpen.Visible = true;
                this.mProfits.Visible = true;
                this.mExpired.Visible = false;
                this.mRates.Visible = false;
                this.FillList();
                this.Games.Visible = true;
            }
            else if (args.Id == "expired")
            {
                // A logged-out user asking for expired positions is sent into the login flow, and
                // the tab selection is set back to "open" instead of switching.
                if (!this.Game.Model.Connection.IsLoggedIn)
                {
                    Game.Model.UserModel.StartLoginFlow();
                    Positions.SelectedItem = "open";
                }
                else
                {
                    // The current game is passed to the expired container before it is shown.
                    this.DoExpired();
                    this.mOpen.Visible = false;
                    this.mProfits.Visible = false;
                    this.mExpired.Visible = true;
                    this.mRates.Visible = false;
                    this.Games.Visible = true;
                }
            }
            else
            {
                // Any id other than "open" or "expired" is treated as the rates tab and gets the
                // same login check.
                if (!this.Game.Model.Connection.IsLoggedIn)
                {
                    Game.Model.UserModel.StartLoginFlow();
                    Positions.SelectedItem = "open";
                }
                else
                {
                    this.DoRates();
                    this.mOpen.Visible = false;
                    this.mProfits.Visible = false;
                    this.mExpired.Visible = false;
                    this.mRates.Visible = true;
                    // The game selector is hidden only on the rates tab.
                    this.Games.Visible = false;
                }
            }
        }

        public void Open()
        {
        }

        public void Close()
        {
        }

        public void Initialize()
        {
            // Selects "binary" in the game selector through SelectAndInvoke.
            Games.SelectAndInvoke("binary");
            Game.Model.GameSelectionModel.SelectedGameChanged += selectedGameChange;

            Game.Model.Connection.OnLoggedIn += this.loggedIn;
            // On logout the panel returns to the open tab, which needs no login.
            Game.Model.Connection.OnLoggedOut += (sender, e) =>
				{
					Positions.SelectAndInvoke("open");
				};
        }

        /// <summary>
        /// Runs when the model's selected game changes, keeping CurrentGame and the open list in
        /// step with it.
        /// </summary>
        private void selectedGameChange(object sender, GameLogicBase game)
        {
            this.SetGame(game.GameName);
            this.FillList();
        }

        /// <summary>
        /// Refreshes the open list only after a game has been chosen.
        /// </summary>
        public void PositionDataRefresh()
        {
            if (this.CurrentGame == null)
            {
                return;
            }
            this.FillList();
        }

        private void loggedIn(object sender, PlatformLoggedInEventArgs e)
        {
            if (this.CurrentGame == null)
            {
                return;
            }
            this.FillList();
        }

        public override void RefreshData()
        {
            FillList();
        }

        /// <summary>
        /// Runs every frame; while the profits strip is visible it sums the open container's
        /// estimates. For example, two open items estimated at 12.5 and -4 show 8.5 for
        /// CurrentGame.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (this.mProfits.Visible)
            {
                decimal estimatedProfits = this.mOpen.GetEstimatedProfits();
                this.mProfits.SetProfits(this.CurrentGame, estimatedProfits);
            }
        }

        private void DoExpired()
        {
            this.mExpired.SelectGame(this.CurrentGame);
        }

        private void DoRates()
        {
            this.mRates.Refresh();
        }

        /// <summary>
        /// Fills the open list only when that tab is showing.
        /// </summary>
        private void FillList()
        {
            if (!this.mOpen.Visible)
            {
                return;
            }
            // The game selector is set to CurrentGame even when it is null, before the null check
            // returns.
            this.Games.SelectedItem = this.CurrentGame;
            if (this.CurrentGame == null)
            {
                return;
            }
            this.mOpen.FillList(this.CurrentGame);
        }

        private void SetGame(string name)
        {
            this.CurrentGame = name;
            this.mGameLogic = Game.Model.GetGameLogic(name);
        }

        /// <summary>
        /// A game picked in the selector becomes CurrentGame, and then whichever of the open or
        /// expired lists is visible reloads for it.
        /// </summary>
        private void GameSelected(object sender, MultiSelectItemSelectedEventArgs args)
        {
            GameLogger.DebugLog("Selected");
            this.SetGame(args.Id);
            if (this.mOpen.Visible)
            {
                this.FillList();
            }
            if (this.mExpired.Visible)
            {
                this.DoExpired();
            }
        }
    }
}
