/*
 * Shows the deposit-funds page as a collapsible scroll list with three rows: a credit card header,
 * a saved-card deposit form and an add-new-card form. Clicking the header refreshes and toggles
 * the saved-card form and always collapses the add-card form. The form's Add button toggles the
 * add-card form and switches its own label. The rows are added only after the connection reports
 * it is initialized and the config allows credit card deposits. Initialize must be called
 * separately from the constructor.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp {
	public class GUIDepositeFunds : GUICaptionPanel , IMVCItem {
		GUIScrollList mList;
		GUIDepositeListItem mCredit;
		GUIAddNewCard mAddCard;
		GUIFindCard mFindCard;

		public GUIDepositeFunds(PrivotiaApplicationBase app) : 
			base(app, AppLayoutNames.Unity_Myaccount_Layout, AppLayoutNames.Unity_Layout_Deposite, app.NativeTerms.mobileApps.depositFunds) {

			mCaption.SetFontInfo(app.Resources.FormCaptionFont);

			mList = new GUIScrollList(app, AppLayoutNames.Unity_Scrollable_Area);

			mCredit = new GUIDepositeListItem(app, string.Empty);
			mCredit.SetFontInfo(app.Resources.DepositFundsItemCaptionFont);

			mAddCard = new GUIAddNewCard(app, string.Empty);
			mAddCard.SetFontInfo(
				app.Resources.DepositFundsItemCaptionFont, 
				app.Resources.DepositFundsItemInputFont, 
				app.Resources.DepositFundsItemLabelFont, 
				app.Resources.DepositFundsItemErrorFont,
				app.Resources.DepositFundsItemButtonDepositFont
				);

			mFindCard = new GUIFindCard(app, string.Empty);
			mFindCard.SetFontInfo(
				app.Resources.DepositFundsItemLabelFont,
				app.Resources.DepositFundsItemInputFont, 
				app.Resources.DepositFundsItemErrorFont,
				app.Resources.DepositFundsItemButtonDepositFont
				);
			// Only the form's labels are right-aligned, with wrapping on and clipping off.
			mFindCard.SetAlignment(TextAnchor.MiddleRight,false,true);
			mCredit.FillItem(app.NativeTerms.mobileApps.creditCard, app.Resources.SpriteSheetCommon.Unity_Image_CreditCard.Name);

			mList.OnItemSelected += listClick;
			// The four anchor matchers pin the list's corners to opposite corners of the page, so
			// the list stretches to fill it.
			mList.OverrideMatcher = new AppDeskMatcher(
				new GameCustomAnchorMatcher(new Vector2(0f,0f)),
				new GameCustomAnchorMatcher(new Vector2(0f,0f)),
				new GameCustomAnchorMatcher(new Vector2(1f,1f)),
				new GameCustomAnchorMatcher(new Vector2(1f,1f))
				);
			AddChild(mList);

			mFindCard.Add.Button.OnClick += addCard;

			// Logging out empties both forms so that card data and amounts are not kept for the
			// next user.
			app.Model.Connection.OnLoggedOut += OnLoggedOut;
		}

		void OnLoggedOut (object sender, EventArgs e)
		{
			mFindCard.ClearFields();
			mAddCard.Clear();
		}

		public void Initialize() {
			// Whenever the account model reports new credit card data, the saved-card combobox is
			// reloaded.
			Game.Model.MyAccountModel.CreditCardDataRefresh += mFindCard.RefreshData;

			Game.Model.Connection.OnInitialized += (object sender, EventArgs e) => {
				// If the config has no "creditCard" deposit type, the list stays empty and only
				// the caption is shown.
				if(Game.Config.HasDepositType("creditCard")) {
					mList.AddItem(mCredit, false);
					mList.AddItem(mFindCard, false);
					mList.AddItem(mAddCard, false);
				}
			};
		}

		void addCard () {
			// ToogleCollapse returns the new state, and the button icon and label are set to match
			// it, e.g. true shows the close label.
			bool open = mList.ToogleCollapse(mAddCard);
			mFindCard.Add.Toogle(open);
			if(open) {
				mFindCard.Add.Label.SetResourceText(Game.NativeTerms.downloadApp.DepositNewCardCloseButton);
			} else {
				mFindCard.Add.Label.SetResourceText(Game.NativeTerms.mobileApps.addNewCreditCard);
			}
		}

		void listClick (object sender, GameItemSelectedEventArgs e) {
			if(e.Item == mCredit) {
				mFindCard.RefreshData();
				if(mList.ToogleCollapse(mFindCard)) {
					mCredit.SetOpen();
				} else {
					mCredit.SetClose();
				}
				// The false argument forces the add-card form shut, so the label and icon rotation
				// below are reset to match the closed state.
				mList.ToogleCollapse(mAddCard, false);
				mFindCard.Add.Label.SetResourceText(Game.NativeTerms.mobileApps.addNewCreditCard);
				mFindCard.Add.Button.Rotation = 0;
			}
		}
	}
}
