/*
 * Shows a login form with a customer-ID field and a password field, each with a validator. The
 * Login button is enabled only while both fields hold text. A valid submit raises Login with an
 * "email"/"password" dictionary and shows a spinner in place of the button; the subscriber does
 * the actual sign-in. The subscriber reports failure through DisplayErrorMessage, and if nothing
 * resets the form, Update restores the button after twenty seconds. NewAccount and ForgotPassword
 * are passed straight to subscribers, and logging in or out empties both fields.
 */
namespace AssemblyCSharp
{
    
    
    public class GUILoginDialog : GUILayoutPanel, IMVCItem
    {
        
        public event System.Action<System.Collections.Generic.Dictionary<string, string>> Login;
        
        public event System.Action NewAccount;
        
        public event System.Action ForgotPassword;
        
        private GUILabel mCaption;
        
        private GUILabel mSubCaption;
        
        private GUIButton mLogin;
        
        private GUIButton mNewAccount;
        
        private GUIButton mForgotPassword;
        
        private GUIListPanel mFields;
        
        private GUICheckField mEmail;
        
        private GUICheckField mPassword;
        
        private GUILoadingAnimation mLoading;
        
        /// <summary>
        /// Seconds left before the spinner gives way to the Login button again; -1 means no login
        /// is waiting.
        /// </summary>
        private float mLoadingTimeLeft = -1f;
        
        private System.Collections.Generic.List<IInputValidator> mValidators;
        
        public GUILoginDialog(PrivotiaApplicationBase app, string Name) : 
                base(app, Name, AppLayoutNames.Unity_Login_Popup)
        {
            this.mValidators = new System.Collections.Generic.List<IInputValidator>();
            this.AddChild(this.mCaption = new GUILabel(this.Game, AppLayoutNames.Unity_Label_Caption, string.Empty, this.Game.Resources.LoginDialogCaptionFont));
            this.mCaption.Alignment = UnityEngine.TextAnchor.UpperLeft;
            this.mCaption.SetResourceText(this.Game.NativeTerms.mobileApps.login);
            this.AddChild(this.mFields = new GUIListPanel(this.Game, AppLayoutNames.Unity_List_Fields));
            this.AddChild(this.mNewAccount = new GUIButton(this.Game, AppLayoutNames.Unity_Button_New_Account, this.Game.Resources.SpriteSheetCommon.Unity_Button_Cancel.Name));
            this.AddChild(this.mForgotPassword = new GUIButton(this.Game, AppLayoutNames.Unity_Label_Forgot_Password, null));
            this.mNewAccount.HorizontalStretch = true;
            this.AddChild(this.mLogin = new GUIButton(this.Game, AppLayoutNames.Unity_Button_Signin, this.Game.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            // The spinner sits in the same layout slot as the Login button, and the two are shown
            // in turn.
            this.AddChild(this.mLoading = new GUILoadingAnimation(this.Game, AppLayoutNames.Unity_Button_Signin, this.Game.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
            this.mLoading.Visible = false;
            this.mLogin.HorizontalStretch = true;
            this.mLogin.SetTextResources(this.Game.Resources.LoginDialogButtonFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.login);
            this.mForgotPassword.SetTextResources(this.Game.Resources.LoginDialogForgotPasswordButtonFont, UnityEngine.TextAnchor.MiddleLeft, this.Game.NativeTerms.mobileApps.forgotPassword);
            this.mForgotPassword.MakeUnderlined();
            this.mLogin.OnClick += new System.Action(this.LoginClick);
            this.mNewAccount.SetTextResources(this.Game.Resources.LoginDialogButtonFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.newAccount);
            this.mEmail = new GUICheckField(this.Game, string.Empty);
            this.mEmail.SetInputValidator(new GUIFieldInputValidator(this.Game, this.mEmail.Field, this.mEmail.Error, AppInputTypes.LoginInput));
            this.mValidators.Add(this.mEmail.InputValidator);
            this.mEmail.Field.EmptyText = this.Game.NativeTerms.downloadApp.customerId;
            this.mEmail.Field.SetFontInfo(this.Game.Resources.LoginDialogTextFieldFont);
            this.mEmail.Error.SetFontInfo(this.Game.Resources.LoginDialogTextFieldErrorFont);
            this.mPassword = new GUICheckField(this.Game, string.Empty);
            this.mPassword.SetInputValidator(new GUIFieldInputValidator(this.Game, this.mPassword.Field, this.mPassword.Error, AppInputTypes.PasswordInput));
            this.mValidators.Add(this.mPassword.InputValidator);
            this.mPassword.Field.EmptyText = this.Game.NativeTerms.mobileApps.password;
            this.mPassword.Field.SetFontInfo(this.Game.Resources.LoginDialogTextFieldFont);
            this.mPassword.Error.SetFontInfo(this.Game.Resources.LoginDialogTextFieldErrorFont);
            this.mPassword.Field.Password = true;
            this.mFields.AddChild(this.mEmail);
            this.mFields.AddChild(this.mPassword);
            // Every edit to either field rechecks whether Login can be pressed.
            this.mEmail.Field.TextChanged += new System.EventHandler((System.Object sender, System.EventArgs e) => 
            {
                ValidateButton();
            });
            this.mPassword.Field.TextChanged += new System.EventHandler((System.Object sender, System.EventArgs e) => 
            {
                ValidateButton();
            });
            this.mForgotPassword.OnClick += new System.Action(this.ForgotPasswordClick);
            this.mNewAccount.OnClick += new System.Action(this.newAccountClick);
            this.mEmail.TabIndex = 0;
            this.mPassword.TabIndex = 1;
            this.IsTabEndPoint = true;
            this.mDefaultEnter = this.mLogin;
            // Run once here so that the button's first state matches the initial field text.
            this.ValidateButton();
        }
        
        private void newAccountClick()
        {
            if ((this.NewAccount != null))
            {
                this.NewAccount();
            }
        }
        
        public void Clear()
        {
            this.mEmail.ClearError();
            this.mEmail.Field.Text = string.Empty;
            this.mPassword.ClearError();
            this.mPassword.Field.Text = string.Empty;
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
        
        /// <summary>
        /// Returns false at the first validator that fails; an empty list counts as valid.
        /// </summary>
        private bool IsFormValid()
        {
            foreach (IInputValidator validator in this.mValidators)
            {
                if ((validator.IsValid() == false))
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Calls Apply on every validator so all field errors show together, whether or not the
        /// form is valid.
        /// </summary>
        private void ExposeErrors()
        {
            foreach (IInputValidator validator in this.mValidators)
            {
                validator.Apply();
            }
        }
        
        public void Open()
        {
            this.mLoading.Visible = false;
            this.mLogin.Visible = true;
            this.mEmail.Field.Focus();
        }
        
        /// <summary>
        /// The countdown runs only while it is above zero and is reduced by each frame's delta
        /// time; when it reaches zero it shows the Login button again and stores -1, so it stops
        /// ticking.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if ((this.mLoadingTimeLeft > 0))
            {
                this.mLoadingTimeLeft = (this.mLoadingTimeLeft - UnityEngine.Time.deltaTime);
                if ((this.mLoadingTimeLeft <= 0))
                {
                    this.mLoading.Visible = false;
                    this.mLogin.Visible = true;
                    this.mLoadingTimeLeft = -1;
                }
            }
        }
        
        /// <summary>
        /// Hides only the spinner; the Login button, the fields and the running countdown are left
        /// as they are.
        /// </summary>
        public void Close()
        {
            this.mLoading.Visible = false;
        }
        
        /// <summary>
        /// The button is dimmed to 0.3 alpha and disabled if either field is empty. For example, an
        /// ID "123" with an empty password keeps it disabled until a character is typed.
        /// </summary>
        private void ValidateButton()
        {
            string email = this.mEmail.Field.Text;
            string pass = this.mPassword.Field.Text;
            if (((email.Length < 1) 
                        || (pass.Length < 1)))
            {
                this.mLogin.Alpha = 0.3F;
                this.mLogin.Enabled = false;
            }
            else
            {
                this.mLogin.Alpha = 1;
                this.mLogin.Enabled = true;
            }
        }
        
        /// <summary>
        /// Errors are applied first so they show even when the form is invalid. The spinner and the
        /// 20-second countdown start before Login is raised, whether or not anyone subscribes.
        /// </summary>
        private void LoginClick()
        {
            this.ExposeErrors();
            if ((this.IsFormValid() == false))
            {
                return;
            }
            string email = this.mEmail.Field.Text;
            string pass = this.mPassword.Field.Text;
            System.Collections.Generic.Dictionary<string, string> dict = new System.Collections.Generic.Dictionary<string, string>();
            dict.Add("email", email);
            dict.Add("password", pass);
            this.mLoading.Visible = true;
            this.mLogin.Visible = false;
            this.mLoadingTimeLeft = 20;
            if ((this.Login != null))
            {
                this.Login(dict);
            }
        }
        
        private void ForgotPasswordClick()
        {
            if ((this.ForgotPassword != null))
            {
                this.ForgotPassword();
            }
        }
        
        /// <summary>
        /// Restores the Login button and shows the term under the customer-ID field; it does not
        /// reset mLoadingTimeLeft.
        /// </summary>
        public void DisplayErrorMessage(string term)
        {
            this.mLoading.Visible = false;
            this.mLogin.Visible = true;
            GameLogger.DebugLog("login error", "display");
            this.mEmail.SetErrorText(term);
        }
        
        public override string GUIType
        {
            get
            {
                return "loginDialog";
            }
        }
    }
}
