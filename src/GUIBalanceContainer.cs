/*
 * Shows the user's balance in a bottom-bar panel with a caption and an on/off button that shows or
 * hides the amount. The panel's visibility follows the connection's login events, while the amount
 * depends on a flag set from the user model's login events, so Initialize has to be called before
 * a real balance can appear. Update reads the model's balance every frame and reformats the label
 * only when the value changes.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIBalanceContainer : GUIBackgroundLayoutPanel, IMVCItem
    {
        private GUIButton mOnOff;

        public GUIBalanceContainer(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_Balance, AppLayoutNames.Unity_Container_Balance, null)
        {
            AddChild(mOnOff = new GUIButton(app, AppLayoutNames.Unity_Btm_OnOff, app.Resources.SpriteSheetCommon.Unity_Btm_Off.Name, app.Resources.SpriteSheetCommon.Unity_Btm_On.Name)
              );
            AddChild(mBalance = new GUILabel(app, AppLayoutNames.Unity_Btm_Total, String.Empty, app.Resources.BalanceContainerBalanceFont));
            AddChild(mBalanceCaption = new GUILabel(app, AppLayoutNames.Unity_Btm_TotalCaption, String.Empty, app.Resources.BalanceContainerFont));
            this.mBalanceCaption.SetResourceText(app.NativeTerms.mobileApps.balance);
            mOnOff.OnClick += OnOffToogle;
            // The button starts toggled on, so the amount is visible until the first click, and
            // OnOffToogle keeps the button state and the label visibility in step.
            mOnOff.Toogle(true); 
            app.Model.Connection.OnLoggedIn += OnLogged;
            app.Model.Connection.OnLoggedOut += OnLogged;
            // Visibility is set once from the current state here because the handlers above react
            // only to later login or logout events.
            Visible = app.Model.Connection.IsLoggedIn;
        }

        private void OnLogged(object sender, EventArgs e)
        {
            Visible = Game.Model.Connection.IsLoggedIn;
        }

        public void Initialize()
        {
            Game.Model.UserModel.OnLoggedIn += (sender, e) =>
                {
                    mLoggedIn = true;
                };
            Game.Model.UserModel.OnLoggedOut += (sender, e) =>
                {
                    mLoggedIn = false;
                };
        }

        /// <summary>
        /// Stays false until Initialize hooks the user-model events, and while it is false Update
        /// treats the balance as unknown.
        /// </summary>
        private bool mLoggedIn = false;

        /// <summary>
        /// The last value written to the label, where null means no balance is known, for example
        /// before login or after logout.
        /// </summary>
        private decimal? mCurrentBalance;

        protected override void Update()
        {
            base.Update();
            decimal? balanceValue = null;
            if (mLoggedIn)
            {
                balanceValue = Game.Model.Balance;
            }

            // The label is reformatted only when the value changes, or while it is still empty. A
            // logged-out user sees zero formatted as currency.
            if (balanceValue != this.mCurrentBalance || mBalance.Text.Length == 0)
            {
                mCurrentBalance = balanceValue;
                if (mCurrentBalance == null)
                {
                    mBalance.Text = this.Game.Model.FormatCurrency(0);
                }
                else
                {

                    mBalance.Text = this.Game.Model.FormatCurrency(mCurrentBalance.Value);
                }
            }
        }

        void OnOffToogle()
        {
            mOnOff.Toogle(!mOnOff.IsToggled);
            mBalance.Visible = mOnOff.IsToggled;
        }

        private GUILabel mBalance;
        private GUILabel mBalanceCaption;
    }
}
