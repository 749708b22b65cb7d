/*
 * Deposits money from a saved card and deletes saved cards. The user picks a card from a combobox
 * and enters an amount and CVV. The Deposit button is enabled only when all three are filled. Each
 * click builds a request object from the fields and sends it through MyAccountModel. The latest
 * request is stored, so a callback for any older request is ignored. A loading animation sits in
 * the button's layout slot and is swapped in while a request is pending. Deposit errors are shown
 * per field when the server returns an error object, and otherwise as a notification.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

namespace AssemblyCSharp {
	public class GUIFindCard : GUIBackgroundLayoutPanel, IPopupContainer, IScrollListCollapseable {
		GUILabel mCredit;
		GUICombobox mCreditInput;

		GUILabel mAmount;
		GUIField mAmountInput;

		GUILabel mCVV;
		GUIField mCVVInput;

		GUILabel mCreditError;
		GUILabel mCVVError;
		GUILabel mAmountError;

		GUILoadingAnimation mLoading;
		GUILoadingAnimation mDeleteLoading;

		/// <summary>
		/// The deposit request that is pending, compared by reference in DepositeRequestDone.
		/// </summary>
		AppDepositeRequestData mDepositeRequest;
		/// <summary>
		/// The delete request that is pending, compared by reference in DeleteRequestDone.
		/// </summary>
		AppDeleteCreditCardRequestData mDeleteRequest;

		public GUIButton Deposite{get; private set;}

		public GUICreditCardButton Add {get; private set;}
		public GUICreditCardButton Remove {get; private set;}

		public GUIFindCard(PrivotiaApplicationBase app, string name) 
			: base(app, name, AppLayoutNames.Unity_Container_Expendabel_Open, 
				  app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name, true, true) {

			DefaultMatcher = new GameStretchMatcher();

			AddChild(mCredit = new GUILabel(app, AppLayoutNames.Unity_Label_Credit_Card, string.Empty, app.Resources.FindCardFont));
			mCredit.SetResourceText(app.NativeTerms.mobileApps.creditCard);
			mCredit.Alignment = TextAnchor.MiddleLeft;
			AddChild(mAmount = new GUILabel(app, AppLayoutNames.Unity_Label_Amount, string.Empty, app.Resources.FindCardFont));
			AddChild(mCVV = new GUILabel(app, AppLayoutNames.Unity_Label_CVV, string.Empty, app.Resources.FindCardFont));

			mAmount.SetResourceText(app.NativeTerms.mobileApps.depositAmount);
			mAmount.Alignment = TextAnchor.MiddleLeft;

			mCVV.Alignment = TextAnchor.MiddleLeft;
			mCVV.SetResourceText(app.NativeTerms.mobileApps.cvv);

			AddChild(mCreditInput = GUICombobox.CreateDefaultWhite(app, AppLayoutNames.Unity_Combo_Credit_Card));
			mCreditInput.InnerItem.Selected.ToogleLabel(false);
			mCreditInput.AutoList = true;
			AddChild(mAmountInput = new GUIField(app, AppLayoutNames.Unity_Field_Amount, app.Resources.FindCardFieldFont));
			AddChild(mCVVInput = new GUIField(app, AppLayoutNames.Unity_Field_CVV, app.Resources.FindCardFieldFont));

			mCVVInput.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
			mCVVInput.SetCaretColor(Color.black);
			mAmountInput.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name;
			mAmountInput.SetCaretColor(Color.black);

			mAmountInput.Numeric = true;

			AddChild(Add = new GUICreditCardButton(app, AppLayoutNames.Unity_Button_Action));
			AddChild(Remove = new GUICreditCardButton(app, AppLayoutNames.Unity_Button_Delete));

			Add.Button.DrawableName = app.Resources.SpriteSheetCommon.Unity_Image_IconPlus.Name;
			Add.Label.SetResourceText(app.NativeTerms.mobileApps.addNewCreditCard);

			Remove.Button.DrawableName = app.Resources.SpriteSheetCommon.Unity_Image_IconX.Name;
			Remove.Label.SetResourceText(app.NativeTerms.mobileApps.delete);

			AddChild(Deposite = new GUIButton(app, AppLayoutNames.Unity_btn_Deposit, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));

			// Both animations use the same layout names as the buttons they replace, so one can be
			// hidden and the other shown in the same spot.
			AddChild(mLoading = new GUILoadingAnimation(app, AppLayoutNames.Unity_btn_Deposit, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
			AddChild(mDeleteLoading = new GUILoadingAnimation(app, AppLayoutNames.Unity_Button_Delete, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));

			AddChild(mCreditError = new GUILabel(app, AppLayoutNames.Unity_Label_Credit_Card_error, string.Empty, app.Resources.FindCardErrorFont));
			AddChild(mCVVError = new GUILabel(app, AppLayoutNames.Unity_Label_CVV_error, string.Empty, app.Resources.FindCardErrorFont));
			AddChild(mAmountError = new GUILabel(app, AppLayoutNames.Unity_Label_Amount_error, string.Empty, app.Resources.FindCardErrorFont));

			mDeleteLoading.Visible=false;
			mLoading.Visible = false;

			Deposite.HorizontalStretch = true;
			Deposite.SetTextResources(app.Resources.DepositFundsItemButtonDepositFont, TextAnchor.MiddleCenter, app.NativeTerms.mobileApps.deposit);
			Deposite.OnClick += depositeClick;

			Remove.Button.OnClick += deleteClick;

			mAmount.WordWrap =
			mCVV.WordWrap =
			mCredit.WordWrap = true;

			// Tab order runs card, amount, CVV, and the panel is marked as the end point of
			// tabbing.
			IsTabEndPoint = true;
			mCreditInput.TabIndex = 0;
			mAmountInput.TabIndex = 1;
			mCVVInput.TabIndex = 2;

			// All fields start empty, so this disables Deposit at construction, and ValidateForm
			// takes over once the handlers below are attached.
			if(mCreditInput.SelectedIndex==-1 || mCVVInput.Text.Length==0 ||mAmountInput.Text.Length==0) {
				Deposite.SetEnabled(false);
			}

			mCreditInput.ItemSelected += CardFormChanged;
			mAmountInput.TextChanged += CardFormChanged;
			mCVVInput.TextChanged += CardFormChanged;
		}

		void CardFormChanged (object sender, EventArgs e) {
			ValidateForm();
		}

		void ValidateForm() {
			// Checks only for a selection and non-empty text. Whether the amount parses is left to
			// CreateDepositeRequest.
			bool ready = mCreditInput.SelectedIndex!=-1 && mCVVInput.Text.Length>0 && mAmountInput.Text.Length>0;
			Deposite.SetEnabled(ready);
		}

		public void SetFontInfo( GameFontInfo labelFont, GameFontInfo inputFont, GameFontInfo errorFont, GameFontInfo buttonDepositFont) {
			mCredit.SetFontInfo(labelFont);
			mCreditInput.InnerItem.Selected.SetFontInfo(inputFont);
			mAmount.SetFontInfo(labelFont);
			mAmountInput.SetFontInfo(inputFont);
			mCVV.SetFontInfo(labelFont);
			mCVVInput.SetFontInfo(inputFont);
			mCreditError.SetFontInfo(errorFont);
			mCVVError.SetFontInfo(errorFont);
			mAmountError.SetFontInfo(errorFont);
			Deposite.SetFontInfo(buttonDepositFont);
		}

		public void SetAlignment(TextAnchor anchor, bool clip, bool wrap ) {
			mCredit.Alignment = anchor;
			mCredit.TextClip = clip;
			mCredit.WordWrap = wrap;

			mAmount.Alignment = anchor;
			mAmount.TextClip = clip;
			mAmount.WordWrap = wrap;

			mCVV.Alignment = anchor;
			mCVV.TextClip = clip;
			mCVV.WordWrap = wrap;
		}

		public void ClearFields() {
			mAmountInput.Text = string.Empty;
			mCVVInput.Text = string.Empty;
			mCVVError.Text = string.Empty;
			mCreditError.Text = string.Empty;
			mAmountError.Text = string.Empty;
			// Setting -1 removes the card selection, which ValidateForm treats as not ready.
			mCreditInput.SelectedIndex = -1;
			mCreditInput.CloseDropDown();
		}

		void deleteClick () {

			AppDeleteCreditCardRequestData request = CreateDeleteCardRequest();
			// With no card selected, or a card without a fund id, nothing is sent and the button
			// stays visible.
			if(request==null)
				return;
			mDeleteRequest = request;
			mDeleteLoading.Visible = true;
			// The Remove button is hidden while the request is pending, so the same card cannot be
			// deleted twice at once.
			Remove.Visible = false;
			Game.Model.MyAccountModel.DeleteRequest(mDeleteRequest, DeleteRequestDone);
		}

		void depositeClick () {
			AppDepositeRequestData request = CreateDepositeRequest();
			// A null request means invalid input. The button stays visible and no message is
			// shown; the reason only goes to the debug log.
			if(request == null)
				return;

			Deposite.Visible = false;
			mLoading.Visible = true;

			mDepositeRequest = request;
			Game.Model.MyAccountModel.DepositeRequest(mDepositeRequest, DepositeRequestDone);
		}

		/// <summary>
		/// The label is cleared before the lookup, so a field that had an error last time but not
		/// now ends up blank. Only the first message under the key is shown. A value that cannot be
		/// read as a string is logged and leaves the label empty.
		/// </summary>
		void DoField (GUILabel label, string postKey, IDictionary<string,JsonData> dic) {
			label.Text = string.Empty;
			JsonData messages;
			if(dic.TryGetValue(postKey, out messages)) {
				try {
					label.SetResourceText((string)messages[0]);
				} catch(Exception ec) {
					GameLogger.ErrorLog(ec.Message);
				}
			}
		}

		void DepositeRequestDone (AppDepositeRequestData request) {
			
			// A reply to a request that has since been replaced is dropped without changing the
			// UI.
			if(mDepositeRequest != request)
				return;

			Deposite.Visible = true;
			mLoading.Visible = false;

			if(request.HasError) {
				// When Errors is missing or is not a JSON object, there are no per-field messages,
				// so the server's general message is shown.
				if(request.Errors == null || !request.Errors.IsObject) {
					Game.Model.ShowNotification("error", request.Message);
					return;
				}
				try {
					IDictionary<string,JsonData> errors = request.Errors.AsDictionary();
					// The server keys "fundId", "CVV2/PIN" and "amount" map to the card, CVV and
					// amount error labels.
					DoField(mCreditError, "fundId", errors);
					DoField(mCVVError, "CVV2/PIN", errors);
					DoField(mAmountError, "amount", errors);
				} catch(Exception ec) {
					GameLogger.ErrorLog(ec.Message);
					Game.Model.ShowNotification("error", request.Message);
				}
			} else {
				// After a successful deposit the form is reset, which removes the card selection
				// and disables Deposit again.
				ClearFields();
				Game.Model.ShowNotification("ok",request.Message);
			}
		}

		void DeleteRequestDone (AppDeleteCreditCardRequestData request) {
			if(mDeleteRequest != request)
				return;
			mDeleteLoading.Visible = false;
			Remove.Visible = true;
			if(request.HasErrors) {
				Game.Model.ShowNotification("error", request.Message);
			} else {
				Game.Model.ShowNotification("ok", request.Message);
			}
		}

		public AppDepositeRequestData CreateDepositeRequest() {
			AppFundData fundData = mCreditInput.SelectedTag as AppFundData;
			if(fundData == null || !fundData.fundId.HasValue) {
				GameLogger.DebugLog("credit input");
				return null;
			}
			decimal amount;
			// The numeric field takes '.' as its decimal point, whatever the device's culture.
			if(!decimal.TryParse(mAmountInput.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out amount)) {
				GameLogger.DebugLog("parse amount");
				return null;
			}
			// The CVV text is passed unchecked. Only the amount and card are validated here.
			return new AppDepositeRequestData(fundData.fundId.Value, mCVVInput.Text, amount);
		}

		public AppDeleteCreditCardRequestData CreateDeleteCardRequest() {
			AppFundData fundData = mCreditInput.SelectedTag as AppFundData;
			if(fundData == null || !fundData.fundId.HasValue)
				return null;
			return new AppDeleteCreditCardRequestData(fundData.fundId.Value);
		}

		public override void RefreshData () {
			base.RefreshData ();
			// The combobox list is rebuilt from the connection's current fund items, so the
			// selection may no longer point to the same card.
			mCreditInput.Items.SetItems(ListItemCreator.FromStringNameables(Game, Game.Model.Connection.FundItems.Cast<INameString>()), true);
		}

		#region IScrollListCollapseable implementation
		public float CollapseStart (bool open) {
			return 0;
		}

		public void CollapseEnd (bool open) {
		}

		public object CollapseData {get;set;}
		#endregion

		#region IPopupContainer implementation
		public GUIPopupController Controller {
			get {
				// The cast assumes Game is a PrivotiaApplication; any other application type
				// throws InvalidCastException.
				return ((PrivotiaApplication)Game).MainScreen.Controller;
			}
		}
		#endregion
	}
}
