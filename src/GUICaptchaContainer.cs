/*
 * Captcha entry block: an input field, a refresh button, a white backing image stretched in both
 * directions, the captcha image, and an error label. Pressing refresh clears the typed text and
 * points the captcha image at a freshly requested download URL. Once SetInputValidator is called,
 * every text change goes to the validator, and its ErrorRaised and ErrorCleard events swap the
 * field background between the error and normal sprites cached in the constructor.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUICaptchaContainer: GUILayoutPanel
    {
        private GUIButton mRefreshButton;
        private GUIImage mCaptchaImage;
		private GUIImage mWhite;
        private string mFieldDrawableNameNormal;
        private string mFieldDrawableNameError;

		public GUICaptchaContainer(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Layout_Captcha)
        {
            DefaultMatcher = new GameProportionalStrechLayoutMatcher();
			
            AddChild(CaptchaInput = new GUIField(app, AppLayoutNames.Unity_Field_Captcha,app.Resources.CaptchaContainerFont));
            CaptchaInput.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name;
			AddChild(mRefreshButton = new GUIButton(app, AppLayoutNames.Unity_Button_Refresh, app.Resources.SpriteSheetCommon.Unity_Image_Refresh.Name));
			// The white image and the captcha image use the same layout name, so they share one
			// slot; the white one is added first.
			AddChild (mWhite = new GUIImage (app, AppLayoutNames.Unity_Image_Captcha, app.Resources.SpriteSheetCommon.Unity_Field_Regular.Name));
			mWhite.HorizontalStretch = true;
			mWhite.VerticalStretch = true;
            AddChild(mCaptchaImage = new GUIImage(app, AppLayoutNames.Unity_Image_Captcha, null,true));
            mRefreshButton.OnClick += RetriveCaptcha;
            AddChild(Error = new GUILabel(app, AppLayoutNames.Unity_Label_Error, string.Empty,app.Resources.CaptchaContainerErrorFont));
			Error.Alignment = TextAnchor.MiddleLeft;
			CaptchaInput.TabIndex = 0;
            mFieldDrawableNameNormal = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field.Name;
            mFieldDrawableNameError = Game.Resources.SpriteSheetCommon.Unity_Image_OpenAccount_Field_error.Name;
        }

		public GUIField CaptchaInput { get; private set; }
        public GUILabel Error { get; private set; }
        public GUIFieldInputValidator InputValidator { get; private set; }

        /// <summary>
        /// Only a GUIFieldInputValidator is stored. The field's TextChanged and the validator's
        /// events are wired on every call, so calling this twice subscribes the handlers twice.
        /// </summary>
        public void SetInputValidator(IInputValidator inputValidator)
        {
            if (inputValidator is GUIFieldInputValidator)
            {
                InputValidator = (GUIFieldInputValidator)inputValidator;
            }

            CaptchaInput.TextChanged += InputValidator.InputChanged;
            InputValidator.ErrorRaised += ErrorRaised;
            InputValidator.ErrorCleard += ErrorCleard;
            
        }

        private void ErrorCleard (object sender, EventArgs e)
        {
            CaptchaInput.BackgroundDrawableName = mFieldDrawableNameNormal;
        }

        private void ErrorRaised (object sender, EventArgs e)
        {
            CaptchaInput.BackgroundDrawableName = mFieldDrawableNameError;
        }
          
        public void Clear()
        {
            CaptchaInput.Text = string.Empty;
        }

		public void RetriveCaptcha()
        {
			// The typed answer is cleared first because it belonged to the previous image.
			CaptchaInput.Text = string.Empty;
			string requiredCaptchaUrl = Game.Model.GetNewCaptcahUrl();
			mCaptchaImage.DrawableName = GamePersistantData.CreateDonwloadDrawableUrl(requiredCaptchaUrl);
        }

        public void ClearError()
        {
            Error.Text = string.Empty;
        }

        /// <summary>
        /// ClearError blanks the label directly, while SetError goes through the resource lookup
        /// for the term.
        /// </summary>
        public void SetError(string term)
        {
            Error.SetResourceText(term);
        }

        public void SetFontInfo(GameFontInfo inputFont, GameFontInfo errorFont)
        {
            this.CaptchaInput.SetFontInfo(inputFont);
            this.Error.SetFontInfo(errorFont);
        }
    }
}
