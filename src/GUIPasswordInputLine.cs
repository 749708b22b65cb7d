/*
 * Shows a settings row with a localized password caption on the left and an underlined
 * change-password button on the right. Clicking the button asks the account model to start its
 * change-password flow. SetFontInfo lets the owner restyle both texts after construction.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIPasswordInputLine : GUILayoutPanel
    {
        #region Members

        private GUILabel mCaption;
        private GUIButton mChangePassword;
        #endregion

        public GUIPasswordInputLine(PrivotiaApplicationBase app,
                                    string name):base(app,name,AppLayoutNames.Unity_Conatiner_Line_Password) {
            // The label is created with empty text and then filled from the localized password
            // term.
            AddChild(mCaption = new GUILabel(app,
                                             AppLayoutNames.Unity_Label_Caption,
                                             string.Empty,
                                             app.Resources.PasswordInputLineFont));
            mCaption.SetResourceText(app.NativeTerms.mobileApps.password);
            mCaption.Alignment = TextAnchor.MiddleLeft;
            AddChild(mChangePassword = new GUIButton(app 
                                                     ,AppLayoutNames.Unity_Label_Change_Password,
                                                     null));
            // Both children use the proportional stretch matcher instead of the panel's default
            // matcher.
            mCaption.OverrideMatcher = new GameProportionalStrechLayoutMatcher();
            mChangePassword.OverrideMatcher = new GameProportionalStrechLayoutMatcher();
            mChangePassword.SetTextResources(app.Resources.ChangePasswordFont,
                                              TextAnchor.MiddleRight,
                                              app.NativeTerms.mobileApps.changePassword);
            mChangePassword.MakeUnderlined();
            mChangePassword.OnClick += click;
        }

        private void click()
        {
            // The click is passed straight to the account model, which runs the rest of the flow.
            Game.Model.MyAccountModel.StartChangePasswordFlow();
        }

        public void SetFontInfo(GameFontInfo captionFont, GameFontInfo changePasswordFont)
        {
            mCaption.SetFontInfo(captionFont);
            mChangePassword.SetFontInfo(changePasswordFont);
        }
    }
}
