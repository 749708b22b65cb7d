/*
 * Connection-error popup whose texts come from cached PlayerPrefs strings, with English fallbacks,
 * until localized terms arrive. When the application raises TermsLoaded, each term found is
 * written to PlayerPrefs and shown, so a later launch can show localized text before terms load.
 * Reload asks the quality model to reconnect and then closes. In the two-button layout, the second
 * button opens the update URL and quits the app.
 */
namespace AssemblyCSharp
{
    using System;
    using UnityEngine;

    public class GUIConnectionErrorDialog : GUISimpleDialogBase
    {
        /// <summary>
        /// True in the two-button layout, where the cancel button acts as an update button.
        /// </summary>
        private bool mUseUpdateButton;

        public GUIConnectionErrorDialog(PrivotiaApplicationBase app) : base(app, AppLayoutNames.Unity_Popup_Confirmation, string.Empty)
        {
            // Starts in the two-button layout, with reload and update buttons.
            SetButtonsLayout(false);
            ((PrivotiaApplication) app).TermsLoaded += TermsLoaded;
        }

        private void TermsLoaded()
        {
            // Each check uses the term that its text is read from.
            if (Game.ResourceManager.HasTerm(Game.NativeTerms.downloadApp.errorNetworkError))
            {
                PlayerPrefs.SetString("errorNetworkError", Game.ResourceManager.GetStringResource(Game.NativeTerms.downloadApp.errorNetworkError).Data);
                Caption.SetText(Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.downloadApp.errorNetworkError));
            }
            if (Game.ResourceManager.HasTerm(Game.NativeTerms.downloadApp.errorCheckInternetConnection))
            {
                PlayerPrefs.SetString("errorCheckInternetConnection", Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.downloadApp.errorCheckInternetConnection));
                mLayout.SetText(Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.downloadApp.errorCheckInternetConnection));
            }
            if (Game.ResourceManager.HasTerm(Game.NativeTerms.mobileApps.update))
            {
                PlayerPrefs.SetString("update", Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.mobileApps.update));
                mButtons.CancelButton.SetText(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter, Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.mobileApps.update));
            }
            if (Game.ResourceManager.HasTerm(Game.NativeTerms.mobileApps.reload))
            {
                string reloadText = Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.mobileApps.reload);
                // The reload text is stored and shown only when it is non-blank; a blank term
                // leaves the current label as it is.
                if((reloadText != null) && reloadText.Trim().Length > 0)
                {
                    PlayerPrefs.SetString("reload", Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.mobileApps.reload));
                    mButtons.ApproveButton.SetText(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter, Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.mobileApps.reload));
                }
            }
            else
            {
                // Without the term, the text cached by an earlier run is used, or "Reload" if
                // there is none.
                mButtons.ApproveButton.SetText(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter, PlayerPrefs.GetString("reload", "Reload"));
            }
        }

        public override void SetFill()
        {
            
        }

        protected override void ApproveClick()
        {
            // Reconnect is requested before the popup closes.
            Game.Model.QualityModel.ReattemptConnection();
            base.Close();
        }

        protected override void CancelClick()
        {
            if(mUseUpdateButton)
            {
                // A URL saved under "UpdateUrl" is used in place of the configured new-version
                // URL; the application then quits.
                Application.OpenURL(PlayerPrefs.GetString("UpdateUrl", Game.Config.NewVersionUrl));
                Application.Quit();
            }
            else
            {
                base.Close();
            }
        }

        public override string GUIType
        {
            get
            {
                return "ConnectionErrorDialog";
            }
        }

        public new void SetButtonsLayout(bool makeSingleButtonLayout)
        {
            if (makeSingleButtonLayout)
            {
                mUseUpdateButton = false;
                // The one-button layout keeps only reload and does not act as an update button.
                mButtons.SetOneButtonLayout();
                mButtons.CancelButton.Visible = false;
            }
            else
            {
                mUseUpdateButton = true;
                mButtons.SetTwoButtonLayout();
                mButtons.CancelButton.SetText(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter, PlayerPrefs.GetString("update","Update"));
                mButtons.CancelButton.Visible = true;
            }
            // Every call resets all labels to cached or default text and clears the notification
            // area.
            Caption.SetText(PlayerPrefs.GetString("errorNetworkError", "Network Error"));
            mLayout.FillNotification(null, string.Empty);
            mLayout.SetText(PlayerPrefs.GetString("errorCheckInternetConnection", "Click reload to try again. If the problem persists try to update to a newer version."));
            mButtons.ApproveButton.SetText(Game.Resources.SimpleDialogBaseFont, TextAnchor.MiddleCenter, PlayerPrefs.GetString("reload", "Reload"));
        }
    }
}
