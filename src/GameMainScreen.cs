/*
 * The main trading screen. It builds a caption, the trade desk, a top menu of game types, a side
 * menu of pages, and a set of dialogs registered as popups under a shared shade. Both menus start
 * empty. When the connection is initialized, the top items are built (minus any the config
 * disables) along with side items and a page array whose indexes match them. The menus are then
 * reset, every page is hidden, and "trade" and the first game are selected. Account entries stay
 * disabled until login. A side selection swaps the visible page through the IPageTabItem Enter,
 * Exit and CanEnter hooks. The loading animation pops on load or reconnect and pops back once
 * terms and initialization allow it.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace AssemblyCSharp
{
	public class GameMainScreen : GameScreenBase, IGameSelectionInput, IMVCItem, IGameSelectionView, IViewBase
	{
		public event Action<object> IndexSelected;

		private string mCurrentSelection;

		private IGUIMultiSelectItem[] mTopMenuItems;
		private IGUIMultiSelectItem[] mSideMenuItems;

		public GUIMultiSelect TopMenu { get; private set; }

		public GUIMultiSelect SideMenu { get; private set; }

		public GUIButtomContainer BottomContainer { get; private set; }

		public GUIContainerDesk Desk { get; private set; }

		public GUIInfoContainer InfoContainer { get; private set; }

		public GUIUpdateDialog UpdateDialog { get; private set; }

		public GUIMyAccountCountainer MyAccountContainer { get; private set; }

		public GUIMainPositionsContainer PositionsContainer { get; private set; }

		public GUIAssetIndexContainer AssetIndexContainer { get; private set; }

		public ConfirmationDialog ConfirmationDialog { get; private set; }

		public GUIForexConfirmationDialog ForexConfirmationDialog { get; private set; }

		public GUISellDialog SellDialog { get; private set; }

		public GUIRolloverDialog RolloverDialog { get; private set; }

		public GUIDoubleUpDialog DoubleUpDialog { get; private set; }
        
		public GUIUserPopup LoginDialog { get; private set; }
        
		public GUILabel Caption { get; private set; }

		public GUIBankingHisotryMainScreen BankingHistory { get; private set; }

		public GUINotificationDialog NotificationDialog { get; private set; }

		public GUIPasswordDialog ChangePasswordDialog { get; private set; }

		public GUIRegulationDialog RegulationDialog { get; private set; }

		public GUIConnectionErrorDialog ConnectionRetry { get; private set; }

		public GUIImage PopupShade { get; private set; }

		public GUILanguageSelection LanguageSelection { get; private set; }

		public GUILoadingAnimation LoadingAnimation { get; private set; }
		
		public GameMainScreen(
			PrivotiaApplicationBase app
			) :
			base(app, "Main")
		{
			// The menus are created in AddChildren before the config is known, so they start with
			// no items; Initialize's connection handler fills them through ResetItems.
			mTopMenuItems = new IGUIMultiSelectItem[]
			{
			};
			mSideMenuItems = new IGUIMultiSelectItem[]
			{
			};

			DoneLoading += doneLoading;
		}

		public void CreateTopItems()
		{
			List<IGUIMultiSelectItem> topMenuItems = new List<IGUIMultiSelectItem>();
			topMenuItems.Add(new ButtonMultiSelectItem("binary", Game.Resources.SpriteSheetCommon.Unity_Button_Binary.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_Binary_Active.Name,
				Game.NativeTerms.mobileApps.binaryOption, false));
			topMenuItems.Add(new ButtonMultiSelectItem("longTerm", Game.Resources.SpriteSheetCommon.Unity_Button_LongT.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_LongT_Active.Name, Game.NativeTerms.mobileApps.longTerm, false));

			topMenuItems.Add(new ButtonMultiSelectItem("pairs", Game.Resources.SpriteSheetCommon.Unity_Button_Pairs.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_Pairs_Active.Name, Game.NativeTerms.mobileApps.pairs, false));
			topMenuItems.Add(new ButtonMultiSelectItem("sixtySeconds", Game.Resources.SpriteSheetCommon.Unity_Button_60sec.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_60sec_Active.Name, Game.NativeTerms.mobileApps.sixtySec, false));

			// Items the config disables are dropped and the rest keep their order; if all four are
			// disabled, the array is empty and no game is auto-selected.
			mTopMenuItems = topMenuItems.Where(x => !Game.Model.Config.IsDisabled(x.Id)).ToArray();
		}

		public void CreateSideItems()
		{

			List<IGUIMultiSelectItem> allItems = new List<IGUIMultiSelectItem>();
			allItems.Add(new ButtonMultiSelectItem("trade", Game.Resources.SpriteSheetCommon.Unity_Button_Trade.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_Trade_Active.Name, Game.NativeTerms.downloadApp.MainScreenTrade, true));

			// Here the item id is the localized term itself, so SetEnabled, GetItem and the
			// caption all use that term as the key.
			allItems.Add(new ButtonMultiSelectItem(Game.NativeTerms.downloadApp.MainScreenOpenPositions, Game.Resources.SpriteSheetCommon.Unity_Button_Positions.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_Positions_Active.Name, Game.NativeTerms.downloadApp.MainScreenOpenPositions, true));

			if (Game.Model.Config.HasAssetIndex)
			{
				allItems.Add(new ButtonMultiSelectItem(Game.NativeTerms.downloadApp.MainScreenIconAssetIndex, Game.Resources.SpriteSheetCommon.Unity_Button_Assets.Name,
					Game.Resources.SpriteSheetCommon.Unity_Button_Assets_Active.Name, Game.NativeTerms.downloadApp.MainScreenIconAssetIndex, true));
			}

			if (Game.Model.Config.ShowBankingHistory)
			{
				allItems.Add(new ButtonMultiSelectItem(Game.NativeTerms.downloadApp.MainScreenIconBankingHistory, Game.Resources.SpriteSheetCommon.Unity_Button_Banking.Name,
				    Game.Resources.SpriteSheetCommon.Unity_Button_Banking_Active.Name, Game.NativeTerms.downloadApp.MainScreenIconBankingHistory, true));
			}

			allItems.Add(new ButtonMultiSelectItem(Game.NativeTerms.downloadApp.MainScreenIconMyAccount, Game.Resources.SpriteSheetCommon.Unity_Button_MyAccount.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_MyAccount_Active.Name, Game.NativeTerms.downloadApp.MainScreenIconMyAccount, true));

			allItems.Add(new ButtonMultiSelectItem("Exit", Game.Resources.SpriteSheetCommon.Unity_Button_Exit.Name,
				Game.Resources.SpriteSheetCommon.Unity_Button_Exit_Active.Name, Game.NativeTerms.downloadApp.MainScreenExit, true));

			mSideMenuItems = allItems.ToArray();

			// Pages must line up index for index with mSideMenuItems, since sideItemSelected looks
			// them up by e.Index. Both lists add the asset index and banking history under the
			// same config checks. For example, with the asset index off and banking on, the items
			// are trade, positions, banking, account, Exit (0 to 4), and the pages are Desk,
			// Positions, BankingHistory, MyAccount, null.
			List<GUIComponent> pages = new List<GUIComponent>();
			pages.Add(Desk);
			pages.Add(PositionsContainer);
			if (Game.Model.Config.HasAssetIndex)
			{
				pages.Add(AssetIndexContainer);
            }

			if (Game.Model.Config.ShowBankingHistory)
			{
				pages.Add(BankingHistory);
			}
			pages.Add(MyAccountContainer);
			// The null page pairs with the Exit item.
			pages.Add(null);

			mSideMenuComponents = pages.ToArray();
        }

		public void GoToDepositScreen()
		{
			// The side menu first switches to My Account, which runs the page swap in
			// sideItemSelected; then that page's "funds" tab is selected.
			SideMenu.SelectAndInvoke(Game.NativeTerms.downloadApp.MainScreenIconMyAccount);
			MyAccountContainer.MultiSelect.SelectAndInvoke("funds");
		}

        /// <summary>
        /// Indexed by side-menu position; rebuilt on every connection init to match the current
        /// config.
        /// </summary>
        private GUIComponent[] mSideMenuComponents;
        /// <summary>
        /// Every page, whatever the config, so that all of them can be hidden at once.
        /// </summary>
        private GUIComponent[] mAllComponents;

        public override void UnloadResources()
        {
        }

		public override void StateEnter(params object[] args)
		{
		}

		public override void StateExit()
		{
		}

		/// <summary>
		/// Picking a game raises GameSelected, forces the side menu back to the trade page, and
		/// titles the screen with that game's term.
		/// </summary>
		private void topItemSelected(object sender, MultiSelectItemSelectedEventArgs e)
		{
			if (GameSelected != null)
			{
				GameSelected(e.Id);
			}

			if (SideMenu.SelectedItem != "trade")
			{
				SideMenu.SelectAndInvoke("trade");
			}

			if (e.Id != null)
			{
				var gameObj = Game.Model.GetGameLogic(e.Id);
				if (gameObj != null)
				{
					Caption.SetResourceText(gameObj.GetTerm(Game.NativeTerms));
				}
			}
		}

		private void sideItemSelected(object sender, MultiSelectItemSelectedEventArgs e)
		{
            GameLogger.DebugLog("selected", e.Index);

		    // Exit logs out and returns to trade before the page swap, so the Exit item's null
		    // page never hides the current page.
		    if (e.Id == "Exit")
		    {
		        Game.Model.UserModel.Logout();
		        SideMenu.SelectAndInvoke("trade");
                return;
		    }

            GUIComponent page = null;

		    // Finds the page at the selected index; null entries and an index past the end both
		    // leave page null.
		    for (int i =0; i < mSideMenuComponents.Length; i++)
		    {
                var item = mSideMenuComponents[i];
                if (item == null)
                {
                    continue;
                }

                if (i == e.Index)
                {
                    page = item;
                    break;
                }
            }

            // Pages are swapped only when the target changes, or when mRestart forces a swap after
            // a (re)initialization.
            if (mSelectedComponent != page || mRestart)
           {
               mRestart = false;

               if (page != null)
                {
                    if (page is IPageTabItem)
                    {
                        // A page can refuse entry. In that case the side menu highlight goes back
                        // to the previous selection, and the current page and mCurrentSelection
                        // stay unchanged.
                        if (!((IPageTabItem)page).CanEnter())
                        {
                            SideMenu.SelectedItem = mCurrentSelection;
                            return;
                        }
                    }
                    // The order is: show the new page, run Exit on the old one and hide it, then
                    // run Enter on the new one.
                    page.Visible = true;
                }

                if (mSelectedComponent != null)
                {
                    if (mSelectedComponent is IPageTabItem)
                    {
                        ((IPageTabItem)mSelectedComponent).Exit();
                    }
                    mSelectedComponent.Visible = false;
                }

                if (page is IPageTabItem)
                {
                    ((IPageTabItem)page).Enter();
                }
            }

		    // Profit estimates are turned on in only one open-positions list: the positions page
		    // when it is selected, the desk otherwise.
		    if (e.Id == Game.NativeTerms.downloadApp.MainScreenOpenPositions)
		    {
		        PositionsContainer.mInnerScreen.mOpenContainer.SetProfitEstimates = true;
		        Desk.PositionInfoContainer.mOpen.SetProfitEstimates = false;
		    }
		    else
		    {
		        PositionsContainer.mInnerScreen.mOpenContainer.SetProfitEstimates = false;
		        Desk.PositionInfoContainer.mOpen.SetProfitEstimates = true;
		    }
            
		    // The favorites-only filter is reset on every side selection.
		    Desk.AssetTypeContainer.FavoriteOnly = false;

			// On trade, the desk reloads its assets, and the caption and top menu follow the first
			// selected game, or are cleared when no game is selected.
			if (e.Id == "trade")
			{
                Desk.RefreshAssets();
				GameLogicBase game = Game.Model.GameSelectionModel.SelectedGames.FirstOrDefault();
				if (game != null)
				{
					Caption.SetResourceText(game.GetTerm(Game.NativeTerms));
					TopMenu.SelectedItem = game.GameName;
				}
				else
				{
					TopMenu.SelectedItem = null;
					Caption.SetResourceText(string.Empty);
				}
			}
			else
			{
				// Away from the desk, the current-position asset selection is cleared, and the
				// caption shows the item's id, which for those items is its localized term.
				Game.Model.AssetSelectionModel.SelectForCurrentPosition(null);
				if (e.Id != null)
				{
					Caption.SetResourceText(e.Id);
				}
				TopMenu.SelectedItem = null;
			}

			// Recorded only after a successful switch; a CanEnter veto reverts the side menu to
			// this value.
			mCurrentSelection = e.Id;
		    mSelectedComponent = page;
		}

		/// <summary>
		/// Syncs the top-menu highlight to the first selected game; with no selected game the
		/// highlight is left as it is.
		/// </summary>
		public void RefreshView()
		{
			var gameObj = Game.Model.GameSelectionModel.SelectedGames.FirstOrDefault();
			if (gameObj != null)
			{
				TopMenu.SelectedItem = gameObj.GameName;
			}

		}

        public override void Update()
        {
            base.Update();
            
            // Throttled by mUpdateAssetIndex. The asset index entry is enabled or disabled
            // according to whether that page can currently be entered, and any exception from the
            // check is swallowed.
            if (mUpdateAssetIndex.Update())
            {
                if (AssetIndexContainer != null && Game.Config.HasAssetIndex)
                {
                    try
                    {
                        if (AssetIndexContainer.CanEnter())
                        {
                            SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconAssetIndex, true);
                        }
                        else
                        {
                            SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconAssetIndex, false);
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Starts true so the first selection always runs the page swap.
        /// </summary>
        private bool mRestart = true;
        private GUIComponent mSelectedComponent;

        /// <summary>
        /// Makes the terms handler pop back the loader only once. It also tells the init handler
        /// whether terms have already arrived.
        /// </summary>
        private bool mTermsLoaded;

        private TimedAccumilator mUpdateAssetIndex = new TimedAccumilator(1.0f);

		protected override void AddChildren()
		{
			Layout.AddChild(Caption = new GUILabel(Game, AppLayoutNames.Unity_Label_Screen_Caption, string.Empty, Game.Resources.MainCaptionFont));
			Caption.Alignment = TextAnchor.MiddleLeft;
			Caption.ToUpper = true;
            


            Layout.AddChild(Desk = new GUIContainerDesk(Game)); 
            
			// Both menus are created from the still-empty item arrays.
			Layout.AddChild(TopMenu = new GUIMultiSelect(Game, AppLayoutNames.Unity_Multiselect_TopMenu, mTopMenuItems));
			Layout.AddChild(SideMenu = new GUIMultiSelect(Game, AppLayoutNames.Unity_Multiselect_LeftMenu, mSideMenuItems));
			TopMenu.OverrideMatcher = new GameCustomAnchorMatcher(new Vector2(0, 0));
			SideMenu.OverrideMatcher = new GameCustomAnchorMatcher(new Vector2(0, 0));
			SideMenu.OnItemSelected += sideItemSelected;
			TopMenu.OnItemSelected += topItemSelected;

			

			// The desk's matcher is composed from the menu matchers. The other full-page
			// containers reuse it, so every page fills the same area.
			Desk.OverrideMatcher = new AppDeskMatcher(
				TopMenu.OverrideMatcher,
				SideMenu.OverrideMatcher,
				new GameCustomAnchorMatcher(new Vector2(0, 1)),
				new GameCustomAnchorMatcher(new Vector2(0, 0))
				);

			Layout.AddChild(LoadingAnimation = new GUILoadingAnimation(Game, AppLayoutNames.Unity_Main_Loader, Game.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
			
			Layout.AddChild(BottomContainer = new GUIButtomContainer(Game));
			

            Layout.AddChild(ConfirmationDialog = new ConfirmationDialog(Game));
			Layout.AddChild(ForexConfirmationDialog = new GUIForexConfirmationDialog(Game));
			Layout.AddChild(MyAccountContainer = new GUIMyAccountCountainer(Game, AppLayoutNames.Unity_Container_Desk));
			Layout.AddChild(BankingHistory = new GUIBankingHisotryMainScreen(Game, AppLayoutNames.Unity_Container_Desk));

			Layout.AddChild(SellDialog = new GUISellDialog(Game));
			Layout.AddChild(RolloverDialog = new GUIRolloverDialog(Game));
			Layout.AddChild(DoubleUpDialog = new GUIDoubleUpDialog(Game));
			Layout.AddChild(LoginDialog = new GUIUserPopup(Game));
			Layout.AddChild(NotificationDialog = new GUINotificationDialog(Game));
			Layout.AddChild(ChangePasswordDialog = new GUIPasswordDialog(Game));
			Layout.AddChild(InfoContainer = new GUIInfoContainer(Game));
			Layout.AddChild(RegulationDialog = new GUIRegulationDialog(Game));
			Layout.AddChild(ConnectionRetry = new GUIConnectionErrorDialog(Game));
			Layout.AddChild(UpdateDialog = new GUIUpdateDialog(Game));


			// Each dialog is registered as a popup with the default popup resources.
			UpdateDialog.MakePopup(Game.Resources.DefultPopup, true);
			ChangePasswordDialog.MakePopup(Game.Resources.DefultPopup, true);
			NotificationDialog.MakePopup(Game.Resources.DefultPopup, true);
			ConfirmationDialog.MakePopup(Game.Resources.DefultPopup, true);
			ForexConfirmationDialog.MakePopup(Game.Resources.DefultPopup, true);
			SellDialog.MakePopup(Game.Resources.DefultPopup, true);
			RolloverDialog.MakePopup(Game.Resources.DefultPopup, true);
			DoubleUpDialog.MakePopup(Game.Resources.DefultPopup, true);
			LoginDialog.MakePopup(Game.Resources.DefultPopup, true);
			RegulationDialog.MakePopup(Game.Resources.DefultPopup, true);
			ConnectionRetry.MakePopup(Game.Resources.DefultPopup, true);


			// The login dialog replaces its default layout with a proportional stretch matcher.
			LoginDialog.OverrideMatcher = new GameProportionalStrechLayoutMatcher();
			MyAccountContainer.OverrideMatcher = Desk.OverrideMatcher;

			Layout.AddChild(PositionsContainer = new GUIMainPositionsContainer(Game, AppLayoutNames.Unity_Container_Desk));
			
			Layout.AddChild(AssetIndexContainer = new GUIAssetIndexContainer(Game, AppLayoutNames.Unity_Container_Desk));

            PositionsContainer.OverrideMatcher = Desk.OverrideMatcher;
			AssetIndexContainer.OverrideMatcher = Desk.OverrideMatcher;
			BankingHistory.OverrideMatcher = Desk.OverrideMatcher;
			InfoContainer.OverrideMatcher = new AppDeskMatcher(new GUIRelativeDistanceMatcher(Game), Desk.OverrideMatcher, new GUIRelativeDistanceMatcher(Game), new GameStretchMatcher());
            
            // The trailing null mirrors the Exit slot; loops skip it.
            mAllComponents = new GUIComponent[] { Desk, PositionsContainer, AssetIndexContainer, BankingHistory, MyAccountContainer, null };
            
            foreach (var item in mAllComponents)
            {
                if (item != null)
                    item.Visible = false;
            }
            // The screen starts on the desk with its profit estimates on, matching the trade
            // selection.
            Desk.Visible = true;
            Desk.PositionInfoContainer.mOpen.SetProfitEstimates = true;

			Layout.AddChild(LanguageSelection = new GUILanguageSelection(Game, AppLayoutNames.Unity_Lang_Flag));

			Layout.AddChild(PopupShade = new GUIImage(Game, "Fill", Game.Resources.SpriteSheetCommon.Unity_Popup_Shade.Name));

			// The shade fades in when a popup is pushed and fades out when popups are cleared.
			Controller.OnPop += () =>
			{
				PopupShade.StartAnimation(Game.CreateAnimation(Game.Resources.PopupShade.PopAnimation));
			};

			Controller.OnClear += () =>
			{
				PopupShade.StartAnimation(Game.CreateAnimation(Game.Resources.PopupShade.PopBackAnimation));
			};



			// The group is set on the shared loading-animation resource before it is used to make
			// the popup.
			Game.Resources.LoadingAnimation.Group = 50;
			LoadingAnimation.MakePopup(Game.Resources.LoadingAnimation, true);
		}

		/// <summary>
		/// Subscribed in the constructor to DoneLoading.
		/// </summary>
		private void doneLoading()
		{
			LoadingAnimation.Pop();
		}

		/// <summary>
		/// LoadingAnimation is null until AddChildren runs, so an early reconnect event does
		/// nothing.
		/// </summary>
		public void ShowLoadingAnimation()
		{
			if (LoadingAnimation != null)
			{
				LoadingAnimation.Pop();
			}
		}

		public void Open()
		{
		}

		public void Close()
		{
		}

		/// <summary>
		/// On logout the screen returns to trade and disables the entries that need an account; the
		/// asset index entry is handled by Update instead.
		/// </summary>
		private void LoggedOut(object sender, EventArgs e)
		{
			SideMenu.SelectAndInvoke("trade");
			SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenOpenPositions, false);
			SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconBankingHistory, false);
			SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconMyAccount, false);
			SideMenu.SetEnabled("Exit", false);
        }

		private void LoggedIn(object sender, PlatformLoggedInEventArgs e)
		{
			SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenOpenPositions, true);
			SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconBankingHistory, true);
			SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconMyAccount, true);
			SideMenu.SetEnabled("Exit", true);
        }

		public event Action<string> GameSelected;

		/// <summary>
		/// Wires model events. The connection handler calls CreateSideItems, which reads the pages
		/// built in AddChildren, so those pages must exist before the connection initializes.
		/// </summary>
		public void Initialize()
		{
			Game.Model.QualityModel.ConnectionReattempt += () =>
			{
				ShowLoadingAnimation();
			};

			((PrivotiaApplication)Game).TermsLoaded += () =>
			{
				if (!mTermsLoaded)
				{
					if (LoadingAnimation != null)
					{
						LoadingAnimation.PopBack();
                    }
					mTermsLoaded = true;
				}
			};

			Game.Model.Connection.OnInitialized += (sender, e) =>
			{
				// The item arrays are rebuilt before ResetItems so that the menus and
				// mSideMenuComponents match the current config.
				CreateTopItems();
				CreateSideItems();
				TopMenu.ResetItems(mTopMenuItems);
				SideMenu.ResetItems(mSideMenuItems);
				var item = SideMenu.GetItem(Game.NativeTerms.downloadApp.MainScreenOpenPositions);
				if (item is GUITabItem)
				{
					((GUITabItem)item).SetOpenPositionNotification();
				}

				// Selection state is cleared and mRestart set so that selecting "trade" below
				// always runs a full page swap.
				mSelectedComponent = null;
				foreach (var component in mAllComponents)
				{
					if (component != null)
						component.Visible = false;	
				}

				mRestart = true;
                SideMenu.SelectAndInvoke("trade");

				if (mTopMenuItems.Length > 0)
				{
					TopMenu.SelectAndInvoke(mTopMenuItems[0].Id);
				}

				// These entries stay disabled until LoggedIn enables them.
				SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenOpenPositions, false);
				SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconBankingHistory, false);
				SideMenu.SetEnabled(Game.NativeTerms.downloadApp.MainScreenIconMyAccount, false);
				SideMenu.SetEnabled("Exit", false);

                // The loader is removed here only if terms arrived earlier; otherwise the
                // TermsLoaded handler removes it.
                if (mTermsLoaded && LoadingAnimation != null)
				{
					LoadingAnimation.PopBack();
				}

				// When the version check fails, the connection-retry dialog's button layout is
				// switched.
				if(!Game.Model.QualityModel.CheckVersionWithoutOpenUpdateDialog())
				{
					ConnectionRetry.SetButtonsLayout(true);
				}
            };

			Game.Model.UserModel.OnLoggedIn += LoggedIn;
			Game.Model.UserModel.OnLoggedOut += LoggedOut;
		}

		/// <summary>
		/// Always returns AppLayoutNames.binary.
		/// </summary>
		public override string LayoutName
		{
			get
			{
				return AppLayoutNames.binary;
			}
		}
	}
}
