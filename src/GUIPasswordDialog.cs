/*
 * Shows a change-password popup with a new-password field and a repeat field. Approve is enabled
 * only while the new password is not blank and both fields match. Approving builds a request from
 * the layout and sends it through MyAccountModel.ChangePassword, then hides the buttons until the
 * reply. Result ignores any reply except the one to mRequest: errors bring the buttons back, and a
 * success shows the message. Logging in or out clears the form and drops any pending reply.
 */
namespace AssemblyCSharp
{
    
    
    public class GUIPasswordDialog : GUICaptionDialog, IMVCItem
    {
        
        private GUIChangePasswordLayout mLayout;
        
        private GUIDialogButtonLayout mButtons;
        
        private AppChangePasswordRequestData mRequest;
        
        public GUIPasswordDialog(PrivotiaApplicationBase app) : 
                base(app, AppLayoutNames.Unity_Popup_Confirmation, app.NativeTerms.mobileApps.changePassword)
        {
            this.ExitOnOutsideClick = true;
            this.Caption.CloseButton.Visible = true;
        }
        
        public void Clear()
        {
            // A reply to a request sent before the clear is dropped.
            this.mRequest = null;
            this.mLayout.Clear();
        }
        
        public override void SetFill()
        {
        }
        
        public void Initialize()
        {
            this.Game.Model.Connection.OnLoggedOut += new System.EventHandler<System.EventArgs>(this.OnLoggedOut);
            this.Game.Model.Connection.OnLoggedIn += new System.EventHandler<PlatformLoggedInEventArgs>(this.OnLoggedIn);
        }
        
        private void OnLoggedOut(object sender, System.EventArgs e)
        {
            this.Clear();
        }
        
        private void OnLoggedIn(object sender, PlatformLoggedInEventArgs e)
        {
            this.Clear();
        }
        
        protected override void AddChildren()
        {
            base.AddChildren();
            this.ListPanel.AddChild(this.mLayout = new GUIChangePasswordLayout(this.Game, string.Empty));
            this.ListPanel.AddChild(this.mButtons = new GUIDialogButtonLayout(this.Game));
            this.mLayout.NewPassword.Field.TextChanged += new System.EventHandler(this.TextChange);
            this.mLayout.RepeatPassword.Field.TextChanged += new System.EventHandler(this.TextChange);
            this.mButtons.ApproveButton.SetTextResources(this.Game.Resources.PasswordDialogFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.approve);
            this.mButtons.CancelButton.SetTextResources(this.Game.Resources.PasswordDialogFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.cancel);
            // Cancel closes the dialog and leaves any request already sent in mRequest.
            this.mButtons.CancelButton.OnClick += new System.Action(this.Close);
            this.mButtons.ApproveButton.OnClick += new System.Action(this.aproveClick);
        }
        
        /// <summary>
        /// A disabled Approve button is also dimmed to 0.3 alpha.
        /// </summary>
        private void SetButtonEnabled(bool val)
        {
            if ((val == true))
            {
                this.mButtons.ApproveButton.Alpha = 1;
                this.mButtons.ApproveButton.Enabled = true;
            }
            else
            {
                this.mButtons.ApproveButton.Alpha = 0.3F;
                this.mButtons.ApproveButton.Enabled = false;
            }
        }
        
        /// <summary>
        /// The button is disabled first and enabled again only if the new password has non-space
        /// text and matches the repeat field exactly, without trimming; for example, "abc" and
        /// "abc" enable it, while "abc" and "abc " do not.
        /// </summary>
        private void TextChange(object sender, System.EventArgs e)
        {
            this.SetButtonEnabled(false);
            if ((this.mLayout.NewPassword.Field.Text.Trim().Length == 0))
            {
                return;
            }
            if ((this.mLayout.NewPassword.Field.Text == this.mLayout.RepeatPassword.Field.Text))
            {
                this.SetButtonEnabled(true);
            }
        }
        
        private void aproveClick()
        {
            this.mRequest = this.mLayout.CreateRequest();
            this.Game.Model.MyAccountModel.ChangePassword(this.mRequest, new System.Action<AppChangePasswordRequestData>(this.Result));
            // The buttons stay hidden until Result handles the reply, so one request is sent at a
            // time.
            this.mButtons.Visible = false;
        }
        
        private void Result(AppChangePasswordRequestData request)
        {
            if ((this.mRequest != request))
            {
                return;
            }
            GameLogger.DebugLog("request errors", request.Errors);
            // On errors the buttons come back for another try; on success they stay hidden, and
            // the network-error term stands in for a missing message.
            if ((request.Errors != null))
            {
                this.mLayout.SetError(request.Errors);
                this.mButtons.Visible = true;
            }
            else
            {
                string message = request.Message;
                if ((message == null))
                {
                    message = this.Game.NativeTerms.mobileApps.errorNetworkError;
                }
                this.mLayout.SetMessage(message);
            }
            this.mRequest = null;
        }
        
        /// <summary>
        /// Each opening shows the buttons with Approve disabled until the fields are filled to
        /// match.
        /// </summary>
        public void Open()
        {
            this.Pop();
            this.mButtons.Visible = true;
            this.SetButtonEnabled(false);
            this.mLayout.SetInput();
        }
        
        public void Close()
        {
            this.PopBack();
        }
        
        public override string GUIType
        {
            get
            {
                return "passwordDialog";
            }
        }
    }
}
