/*
 * Shows the customer's personal details in read-only mode and lets the user switch to editing with
 * the edit button. While editing, the Update button is visible. It sends an update request and
 * swaps in a loading animation until the matching reply arrives. A successful reply locks the
 * fields again and reloads them from the model. Leaving edit mode without updating also reloads
 * them, which discards unsaved changes. mEditable holds the edit state shared by both paths.
 */
using UnityEngine;

namespace AssemblyCSharp {
	public class GUIPersonalDetailsContainer : GUICaptionPanel {
		GUIPersonalDetailsItems mPersonalDetailsItems;
		GUIButton mUpdate;
		GUILoadingAnimation mLoadingAnimation;
		GUIEditButton mEditButton;
		GUIImage mBackGround;
		bool mEditable;
		AppCustomerDetailsDataRequest mRequest;

		public GUIPersonalDetailsContainer(PrivotiaApplicationBase app) : 
			base(app, AppLayoutNames.Unity_Myaccount_Layout, 
				AppLayoutNames.Unity_Container_Myaccount, app.NativeTerms.mobileApps.personalDetails) {

			mCaption.SetFontInfo(app.Resources.FormCaptionFont);

			AddChild(mPersonalDetailsItems = new GUIPersonalDetailsItems(app, AppLayoutNames.Unity_Container_Inner_Details));
			AddChild(mUpdate = new GUIButton(app, AppLayoutNames.Unity_Button_Update, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));

			mUpdate.SetFontInfo(app.Resources.PersonalDetailsButtonFont);
			
			AddChild(mEditButton = new GUIEditButton(app, AppLayoutNames.Unity_Button_Edit));
			
			mEditButton.SetFontInfo(app.Resources.PersonalDetailsEditLinkFont);
			mEditButton.SetAlignment(TextAnchor.MiddleRight);

			AddChild(mLoadingAnimation = new GUILoadingAnimation(app, AppLayoutNames.Unity_Button_Update, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
			mLoadingAnimation.Visible = false;

			mUpdate.SetTextResources(app.Resources.PersonalDetailsButtonFont, TextAnchor.MiddleCenter, app.NativeTerms.mobileApps.update);
			mUpdate.HorizontalStretch = true;

			mEditButton.OnClick += editClick;
			
			// Update starts hidden because the page opens in read-only mode.
			mUpdate.Visible = false;
			mUpdate.OnClick += updateClick;
		}

		void updateClick () {
			mLoadingAnimation.Visible = true;
			mUpdate.Visible = false;
			mRequest = mPersonalDetailsItems.CreateUpdateRequest();
			// mRequest holds this request so that RequestEnded can ignore replies to any earlier
			// one.
			Game.Model.MyAccountModel.UpdatePersonalDetails(mRequest, RequestEnded);
		}

		void RequestEnded (AppCustomerDetailsDataRequest request) {
			if(mRequest != request)
				return;
			mLoadingAnimation.Visible = false;
			// The button comes back for a retry after an error. On success the branch below hides
			// it again.
			mUpdate.Visible = true;
			// Errors are checked first. A request with no errors that is also not successful only
			// restores the button.
			if(mRequest.Errors != null) {
				Game.Model.ShowNotification("error", mRequest.Errors);	
			} else if(mRequest.IsSucceful){
				mEditable = false;
				mPersonalDetailsItems.ToogleLock(true);
				mUpdate.Visible = false;
				mPersonalDetailsItems.RefreshData();
			}
			mRequest = null;
		}

		void editClick () {
			// The old state is passed: false (read-only) unlocks the fields and true (editing)
			// locks them, just before the flag flips.
			mPersonalDetailsItems.ToogleLock(mEditable);
			mEditable = !mEditable;
			if(!mEditable) {
				mUpdate.Visible = false;
				// Reloading from the model discards edits that were not submitted.
				mPersonalDetailsItems.RefreshData();
			} else {
				mUpdate.Visible = true;
			}
		}
	}
}
