/*
 * Shows a password-recovery form with an email field and a captcha. Both fields register
 * validators in mValidators, and Submit shows their errors and sends only when all of them pass.
 * Submit sends an AppForgotPasswordRequest through UserModel.ForgotPassword and swaps the button
 * for a spinner. RequestDone accepts only the reply to the request still stored in mRequest. A
 * success shows a notification, and errors are read from a JSON dictionary keyed by field name and
 * placed on the email and captcha fields. Logging in or out clears the email field.
 */
namespace AssemblyCSharp
{
    
    
    public class GUIForgotPasswordDialog : GUILayoutPanel, IMVCItem
    {
        
        public event System.Action Login;
        
        private GUILabel mCaption;
        
        private GUICheckField mEmail;
        
        private GUIButton mSubmit;
        
        private GUILabel mRememberPassword;
        
        private GUIButton mLoginHere;
        
        private GUILoadingAnimation mLoading;
        
        /// <summary>
        /// The request currently in flight; replies for any other request are ignored, and it is
        /// set back to null once a reply is handled.
        /// </summary>
        private AppForgotPasswordRequest mRequest;
        
        private GUICaptchaContainer mCaptcha;
        
        /// <summary>
        /// Holds the validators of the email field and the captcha, in that order; they are used by
        /// IsFormValid and ExposeErrors.
        /// </summary>
        private System.Collections.Generic.List<IInputValidator> mValidators;
        
        public GUIForgotPasswordDialog(PrivotiaApplicationBase app, string name) : 
                base(app, name, AppLayoutNames.Unity_Forgot_Popup)
        {
            this.mValidators = new System.Collections.Generic.List<IInputValidator>();
            this.AddChild(this.mCaption = new GUILabel(this.Game, AppLayoutNames.Unity_Label_Caption, string.Empty, this.Game.Resources.ForgotPasswordDialogCaptionFont));
            this.mCaption.SetResourceText(this.Game.NativeTerms.mobileApps.forgotPassword);
            this.AddChild(this.mEmail = new GUICheckField(this.Game, AppLayoutNames.Unity_Field_popup));
            this.mEmail.SetInputValidator(new GUIFieldInputValidator(this.Game, this.mEmail.Field, this.mEmail.Error, AppInputTypes.Email));
            this.mValidators.Add(this.mEmail.InputValidator);
            this.AddChild(this.mSubmit = new GUIButton(this.Game, AppLayoutNames.Unity_Button_Submit, this.Game.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            this.mEmail.Field.EmptyText = app.NativeTerms.mobileApps.email;
            this.mEmail.Field.SetFontInfo(this.Game.Resources.ForgotPasswordDialogTextFieldFont);
            this.mEmail.Error.SetFontInfo(this.Game.Resources.ForgotPasswordDialogTextFieldErrorFont);
            this.mSubmit.HorizontalStretch = true;
            this.mSubmit.SetTextResources(this.Game.Resources.ForgotPasswordDialogButtonFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.approve);
            // The spinner uses the same layout slot as Submit, and the two are shown in turn.
            this.AddChild(this.mLoading = new GUILoadingAnimation(app, AppLayoutNames.Unity_Button_Submit, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
            this.AddChild(this.mRememberPassword = new GUILabel(this.Game, AppLayoutNames.Unity_Label_Forgot_Password, string.Empty, this.Game.Resources.ForgotPasswordDialogRememberPasswordButtonFont));
            this.AddChild(this.mLoginHere = new GUIButton(this.Game, AppLayoutNames.Unity_Button_Signin, this.Game.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            this.AddChild(this.mCaptcha = new GUICaptchaContainer(this.Game, AppLayoutNames.Unity_Capcha));
            this.mCaptcha.SetInputValidator(new GUIFieldInputValidator(this.Game, this.mCaptcha.CaptchaInput, this.mCaptcha.Error, AppInputTypes.FigureInput));
            this.mValidators.Add(this.mCaptcha.InputValidator);
            this.mCaptcha.SetFontInfo(this.Game.Resources.ForgotPasswordDialogTextFieldFont, this.Game.Resources.ForgotPasswordDialogTextFieldErrorFont);
            this.mLoginHere.HorizontalStretch = true;
            this.mLoginHere.SetTextResources(this.Game.Resources.ForgotPasswordDialogButtonFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.login);
            this.mLoginHere.OnClick += new System.Action(this.loginclick);
            this.mCaption.Alignment = UnityEngine.TextAnchor.UpperLeft;
            this.mRememberPassword.SetResourceText(app.NativeTerms.downloadApp.forgotPasswordRememberYourPasswordText);
            this.mRememberPassword.Alignment = UnityEngine.TextAnchor.UpperLeft;
            this.mLoading.Visible = false;
            this.mSubmit.OnClick += new System.Action(this.submitClick);
            // Tab moves from the email field (0) to the captcha (1), and Enter triggers Submit.
            this.IsTabEndPoint = true;
            this.mEmail.TabIndex = 0;
            this.mCaptcha.TabIndex = 1;
            this.mDefaultEnter = this.mSubmit;
        }
        
        /// <summary>
        /// Unlike Clear, this also restores the Submit button and fetches a new captcha, so each
        /// opening starts with a fresh challenge.
        /// </summary>
        public void Start()
        {
            this.mEmail.ClearError();
            this.mEmail.Field.Text = string.Empty;
            this.mLoading.Visible = false;
            this.mSubmit.Visible = true;
            this.mCaptcha.RetriveCaptcha();
        }
        
        public void Clear()
        {
            this.mEmail.ClearError();
            this.mEmail.Field.Text = string.Empty;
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
        /// Calls Apply on every validator, without stopping at a failure, so all field errors show
        /// at once.
        /// </summary>
        private void ExposeErrors()
        {
            foreach (IInputValidator validator in this.mValidators)
            {
                validator.Apply();
            }
        }
        
        /// <summary>
        /// Returns the first message stored under the key as text, or an empty string when the key
        /// is missing or the first element cannot be read.
        /// </summary>
        private string GetField(System.Collections.Generic.IDictionary<string, LitJson.JsonData> dic, string postKey)
        {
            LitJson.JsonData messages;
            if ((dic.TryGetValue(postKey, out messages) == false))
            {
                return string.Empty;
            }
            try
            {
                return messages[0].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        
        private void ValidateCaptchaDone(ICaptchaValidateEnabled request)
        {
            if ((object.ReferenceEquals(request, this.mRequest) == false))
            {
                return;
            }
            this.Game.Model.UserModel.ForgotPassword(this.mRequest, new System.Action<AppForgotPasswordRequest>(this.RequestDone));
        }
        
        private void RequestDone(AppForgotPasswordRequest request)
        {
            // A reply to a request that has been replaced or already handled is dropped, leaving
            // the form as it is.
            if ((this.mRequest != request))
            {
                return;
            }
            this.mLoading.Visible = false;
            this.mSubmit.Visible = true;
            this.mEmail.Error.Text = string.Empty;
            this.mEmail.ClearError();
            // A successful reply shows the server message as an "ok" notification.
            if ((request.HasErrors == false))
            {
                this.Game.Model.ShowNotification("ok", request.Message);
            }
            else
            {
                if ((request.Errors != null))
                {
                    try
                    {
                        // The error dictionary maps field names to arrays of messages. Only the
                        // first "email" and "captcha" messages are used, and an empty email
                        // message marks that field as passing.
                        System.Collections.Generic.IDictionary<string, LitJson.JsonData> dict = request.Errors.AsDictionary();
                        string text = this.GetField(dict, "email");
                        if ((text.Length != 0))
                        {
                            this.mEmail.SetCheck(false);
                        }
                        else
                        {
                            this.mEmail.SetCheck(true);
                        }
                        this.mEmail.SetErrorText(text);
                        text = this.GetField(dict, "captcha");
                        this.mCaptcha.SetError(text);
                    }
                    catch
                    {
                    }
                }
            }
            this.mRequest = null;
        }
        
        private void submitClick()
        {
            // Errors are applied before the validity check, so an invalid form shows its messages
            // instead of failing silently.
            this.ExposeErrors();
            if ((this.IsFormValid() == false))
            {
                return;
            }
            if ((this.mEmail.Field.Text == null))
            {
                return;
            }
            if ((this.mCaptcha.CaptchaInput.Text == null))
            {
                return;
            }
            // Swapping Submit for the spinner stops a second submit while the request is in
            // flight.
            this.mSubmit.Visible = false;
            this.mLoading.Visible = true;
            string url = this.Game.Config.PasswordAuthUrl;
            this.mRequest = new AppForgotPasswordRequest(this.mEmail.Field.Text, this.mCaptcha.CaptchaInput.Text, url);
            this.Game.Model.UserModel.ForgotPassword(this.mRequest, new System.Action<AppForgotPasswordRequest>(this.RequestDone));
        }
        
        private void loginclick()
        {
            if ((this.Login != null))
            {
                this.Login();
            }
        }
    }
}
