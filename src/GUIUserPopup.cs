/*
 * Login popup that hosts the login, forgot-password and create-account dialogs in one slot and
 * shows one of them at a time, plus a label logo and a close button. Credentials from the login
 * dialog are re-raised through this popup's Login event, and the other two dialogs switch back to
 * the login view. When the config forces the login screen, closing is refused until the user is
 * logged in. In that case Initialize also hides the close button after connection initialization
 * and after logout, and shows it again on login.
 */
namespace AssemblyCSharp
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    
    public class GUIUserPopup : GUIPopupBase, ILoginView
    {
        private GUILoginDialog mLoginDialog;
        private GUIForgotPasswordDialog mForgotPassword;
        private GUICreateAccountDialog mCreateAccountLayout;
        private GUIImage mLabelImage;
        private GUIButton mClose;
        
        public GUIUserPopup(PrivotiaApplicationBase app)
			: base(app, AppLayoutNames.Unity_Login_Popup, app.Resources.DefultPopup)
        {
			// The short constructor turns off dismissal by outside click; the other constructor
			// does not set it.
			ExitOnOutsideClick = false;
        }

        public GUIUserPopup(PrivotiaApplicationBase app, string name, string layoutName, GUIPopupInfo info, bool top)
            : base(app, name, layoutName, info, top)
        {      
        }

        public event Action<Dictionary<string,string>> Login;

        #region ILoginView implementation

        void ILoginView.DisplayErrorMessage(string term)
        {
            mLoginDialog.DisplayErrorMessage(term);
        }

        #endregion

        #region IViewBase implementation

        void IViewBase.Open()
        {
            // Nothing is shown until the connection reports it is initialized; the login view is
            // then the one made visible.
            if (!Game.Model.Connection.IsInitilzied)
            {
                return;
            }
            this.Pop();
            mLoginDialog.Open();
            mLoginDialog.Visible = true;
            mForgotPassword.Visible = false;
            mCreateAccountLayout.Visible = false;
        }

        void IViewBase.Close()
        {
            // With a forced login screen, the popup cannot be closed while logged out, either
            // through this interface or through the close button.
            if (Game.Config.ForcedLoginScreen && !Game.Model.Connection.IsLoggedIn)
            {
                return ;
            }
            
            this.PopBack();
            mLoginDialog.Close();
        }

        #endregion

        protected override IGameDrawable LoadBackground(bool mirror)
        {
            // Loading the background also sets the label logo image as a side effect.
            mLabelImage.DrawableName = Game.Model.GetLabelLogoDrawable();
            return Game.ResourceManager.GetDrawable(Game.Model.GetLabelBackgroundName(), new Rect());
        }

        public override string GUIType
        {
            get
            {
                return "UserDialog";
            }
        }

        #region Private Methods

        public override void AddChildren()
        {
            Layout.AddChild(mLabelImage = new GUIImage(Game, AppLayoutNames.Unity_Image_Logo_Placement, null));
            // All three dialogs use the layout name "Fill", so they share one area, and visibility
            // decides which one is shown.
            Layout.AddChild(mLoginDialog = new GUILoginDialog(Game, "Fill"));
            Layout.AddChild(mForgotPassword = new GUIForgotPasswordDialog(Game, "Fill"));
            Layout.AddChild(mCreateAccountLayout = new GUICreateAccountDialog(Game, "Fill"));
            Layout.AddChild(mClose = new GUIButton(Game, AppLayoutNames.Unity_Image_IconX, Game.Resources.SpriteSheetCommon.Unity_Image_IconX_Blue.Name));
            
            mLoginDialog.Login += (credentials) =>
            {
                if (this.Login != null)
                {
                    Login(credentials); 
                }
            };
            mLoginDialog.ForgotPassword += ForgotPasswordClick;
            mForgotPassword.Login += LoginClick;
            mLoginDialog.NewAccount += CreateAccountClick;
            mClose.OnClick += CloseClick;
            mCreateAccountLayout.Login += LoginClick;
        }

        private void CloseClick()
        {
            if (Game.Config.ForcedLoginScreen && !Game.Model.Connection.IsLoggedIn)
            {
                return;
            }
            
            PopBack();
        }

        private void LoginClick()
        {
            mLoginDialog.Visible = true;
            mCreateAccountLayout.Visible = false;
            mForgotPassword.Visible = false;
 
 
        }

        private void CreateAccountClick()
        {
			// A null or empty ForceWebOpenAccountUrl keeps account creation in the app; any other
			// value opens that URL and leaves the current view as it is.
			if (Game.Model.Config.ForceWebOpenAccountUrl == null || Game.Model.Config.ForceWebOpenAccountUrl == string.Empty) 
			{
				mCreateAccountLayout.Start ();
				mCreateAccountLayout.Visible = true;
				mLoginDialog.Visible = false;
				mForgotPassword.Visible = false;
			}
			else
			{
					Application.OpenURL(Game.Model.Config.ForceWebOpenAccountUrl);
			}
            
        }

        private void ForgotPasswordClick()
        {
            // A value of "-" counts as no redirect, like null or empty, and falls through to the
            // in-app forgot-password dialog.
            if (Game.Config.ForgotPasswordRedirectUrl != null && Game.Config.ForgotPasswordRedirectUrl.Length > 0 &&
                    Game.Config.ForgotPasswordRedirectUrl != "-")
            {
                Application.OpenURL(Game.Config.ForgotPasswordRedirectUrl);
                return;
            }
            
            mLoginDialog.Visible = false;
            mCreateAccountLayout.Visible = false;
            mForgotPassword.Visible = true;
            mForgotPassword.Start();
        }

        #endregion

        #region IMVCItem implementation

        public void Initialize()
        {
            // Each call subscribes another set of handlers.
            Game.Model.Connection.OnInitialized += (object sender, EventArgs e) =>
            {
                if (Game.Config.ForcedLoginScreen)
                {
                    mClose.Visible = false;
                }
            };
            
            // Logging in shows the close button whatever the forced-login setting is.
            Game.Model.UserModel.OnLoggedIn += (object sender, PlatformLoggedInEventArgs e) =>
            {
                mClose.Visible = true;
            };
            
            Game.Model.UserModel.OnLoggedOut += (object sender, EventArgs e) =>
            {
                if (Game.Config.ForcedLoginScreen)
                {
                    mClose.Visible = false;
                }
            };
        }
        #endregion
    }
}
