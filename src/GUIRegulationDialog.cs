/*
 * Confirmation popup asking the user to finish the regulation process, showing the X sprite and a
 * continue button. Open and OpenModal set different cancel labels, and in modal mode both buttons
 * log the user out before closing. Approve opens a URL only when the customer data carries an id.
 */
namespace AssemblyCSharp
{
    public class GUIRegulationDialog : GUISimpleDialogBase
    {
        public GUIRegulationDialog(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Popup_Confirmation, string.Empty)
        {
            
        }

        protected override void AddChildren ()
        {
            base.AddChildren ();
            mLayout.FillNotification(Game.Resources.SpriteSheetCommon.Unity_Image_X.Name, 
                Game.NativeTerms.mobileApps.pleaseFinishRegulationProcess);
            SetAproveTerm(Game.NativeTerms.downloadApp.regulationRegistrationStatusPendingPopupButtonContinue);
        }

        public override void SetFill ()
        {
            
        }

        public override void Open ()
        {
            SetCancelTerm(Game.NativeTerms.downloadApp.regulationRegistrationStatusPendingPopupButtonNotnow);
            base.Open ();
        }

        public override void OpenModal (string param)
        {
            // The modal variant uses a literal label instead of a native term.
            SetCancelTerm("Close");
            base.OpenModal (param);
        }

        protected override void ApproveClick ()
        {
            AppPlatfromCustomerSpecificData data = this.Game.Model.CustomerSpecificData;
            // Without customer data or an id, nothing is opened: a non-modal dialog simply stays
            // open, while a modal one logs out and closes.
            if (data == null || !data.id.HasValue)
            {
                if (IsModal)
                {
                    Game.Model.UserModel.Logout();
                    Close();
                }
                return;
            }
            // When no redirect URL is configured, the label website is used instead; this fallback
            // is only available when the app is a PrivotiaApplication.
            string url = Game.Config.redirectCompleteRegulationURL;
            if (url == null || url.Length == 0)
            {
				if (this.Game is PrivotiaApplication)
				{
					url = ((PrivotiaApplication)Game).LabelWebsite;
				}
            }

            if (url != null)
            {
                UnityEngine.Application.OpenURL(url);
                GameLogger.DebugLog("Open URL: " + url);
            }

            if (IsModal)
            {
                Game.Model.UserModel.Logout();
                Close();
            }
        }

        protected override void CancelClick ()
        {
            // Cancel always closes; the logout happens only when the dialog was opened modally.
            if (IsModal)
            {
                Game.Model.UserModel.Logout();
            }
            Close();
        }

        public override string GUIType
        {
            get 
            {
                return "RegulationDialog";
            }
        }
    }
}
