/*
 * Shows the user's name, account number and picture in the bottom bar, with a guest caption until
 * a customer is known. RefreshName reads the model's customer data and runs on login, logout and
 * language change once Initialize has hooked those events. The account number label is shown only
 * when the configuration turns it on.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIContainerUser : GUIBackgroundLayoutPanel, IMVCItem
    {

        private GUILabel mName;
        private GUILabel mAccountNo;
        private GUIImage mUserIcon;

        public GUIContainerUser(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_Name, AppLayoutNames.Unity_Container_Name, null)
        {
            AddChild(mName = new GUILabel(app, AppLayoutNames.Unity_Btm_Name, String.Empty, app.Resources.ContainerUserNameFont));
            AddChild(mAccountNo = new GUILabel(app, AppLayoutNames.Unity_Btm_AccountNo, String.Empty, app.Resources.ContainerUserFont));
            mName.Alignment = TextAnchor.MiddleLeft;
            mAccountNo.Alignment = TextAnchor.MiddleLeft;
            AddChild(mUserIcon = new GUIImage(app, AppLayoutNames.Unity_Btm_UserPic, app.Resources.SpriteSheetCommon.Unity_Btm_UserPic.Name));

            mName.SetResourceText(app.NativeTerms.downloadApp.NoLoginGuest);
            mAccountNo.Visible = app.Config.AccountNumberGui;
        }

        public void Initialize()
        {
            Game.Model.UserModel.OnLoggedIn += (sender, e) =>
                {
                    RefreshName();
                };
            Game.Model.UserModel.OnLoggedOut += (sender, e) =>
                {
                    RefreshName();
                };
            // A language change also triggers a refresh because the guest caption and the
            // account-number prefix come from localized resources.
            Game.Model.LangaugeModel.LanguageSelected += e => RefreshName();

        }

        public void RefreshName()
        {
            AppPlatfromCustomerSpecificData customerSpecific = Game.Model.CustomerSpecificData;
            if (customerSpecific != null)
            {
                // A missing first or last name becomes empty, so a customer with only a first name
                // shows that name followed by a space.
                mName.Text = GameCommon.NullToEmpty(customerSpecific.FirstName) + " " + GameCommon.NullToEmpty(customerSpecific.LastName);
                mAccountNo.Text = Game.ResourceManager.InternalGetStringResource(Game.NativeTerms.mobileApps.accountNumber) + " " + customerSpecific.id;
                
            }
            else
            {
                mName.SetResourceText(Game.NativeTerms.downloadApp.NoLoginGuest);
                mAccountNo.Text = String.Empty;
            }
        }
    }
}
