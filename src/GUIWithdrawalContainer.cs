/*
 * Lets the user request a withdrawal through an amount field and an apply button. While a request
 * is in flight, the button is swapped for a loading animation. The request goes to the account
 * model with withdrawlEnd as the callback. That callback restores the button and shows a
 * notification with the amount field's error, the general message, or the success message. The
 * amount is cleared on login and logout once Initialize has subscribed to those events.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIWithdrawalContainer : GUICaptionPanel, IMVCItem
    {



        public GUIWithdrawalContainer(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Myaccount_Layout, AppLayoutNames.Unity_Withdrawl_Container, app.NativeTerms.mobileApps.withdrawalRequest)
        {
            this.AddChild(mAmount = new GUIAlignedField(app, AppLayoutNames.Unity_Inner_Withdrawl, app.NativeTerms.downloadApp.MyAccountWithdrawalRequest));
            this.mAmount.InnerComponent.Numeric = true;
            this.mAmount.InnerComponent.SetCaretColor(Color.black);
            mAmount.mLabel.SetFontInfo(app.Resources.WithdrawalRequestLabelFont);
            mAmount.InnerComponent.SetFontInfo(app.Resources.WithdrawalRequestInputFont);



            AddChild(mAnimation = new GUILoadingAnimation(app, AppLayoutNames.Unity_Button_Withdrawal, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
            AddChild(this.mWithdrawl = new GUIButton(app, AppLayoutNames.Unity_Button_Withdrawal, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            mAnimation.Visible = false;
            mWithdrawl.SetTextResources(app.Resources.WithdrawalContainerFont, TextAnchor.MiddleCenter, app.NativeTerms.mobileApps.apply);
            mWithdrawl.HorizontalStretch = true;
            mWithdrawl.OnClick += withdrawlClick;
            mWithdrawl.SetFontInfo(app.Resources.WithdrawalRequestButtonFont);

        }
        public void Clear()
        {
            mAmount.InnerComponent.Text = string.Empty;
        }
        public void Initialize()
        {
            this.Game.Model.Connection.OnLoggedOut += OnLoggedOut;
            this.Game.Model.Connection.OnLoggedIn += OnLoggedIn;
        }

        void OnLoggedOut(object sender, EventArgs e)
        {
            Clear();
        }

        void OnLoggedIn(object sender, PlatformLoggedInEventArgs e)
        {
            Clear();
        }



        /// <summary>
        /// Results for any request other than the one in mRequest are ignored, so a stale callback
        /// cannot restore the button or show a notification.
        /// </summary>
        void withdrawlEnd(AppWithdrawalRequestData request)
        {
            if (this.mRequest != request)
                return;

            mWithdrawl.Visible = true;
            mAnimation.Visible = false;
            var msg = request.Message;

            if (msg == null)
            {
                msg = string.Empty;
            }

            if (request.HasError)
            {
                // The amount field's first error is preferred. If FieldErrors has no usable entry,
                // the lookup or cast throws, the exception is logged and the general message is
                // shown instead.
                try
                {
                    var errorForField = (string)request.FieldErrors["amount"][0];
                    Game.Model.ShowNotification("error", errorForField);
                }
                catch (Exception e)
                {
                    GameLogger.ErrorLog(e.ToString());
                    Game.Model.ShowNotification("error", msg);
                }
            }
            else
            {
                Game.Model.ShowNotification("ok", msg);
            }


            mRequest = null;
        }


        /// <summary>
        /// Text is parsed with the invariant culture, so "1,250.75" becomes 1250.75 whatever the
        /// device locale. Unparsable text returns with no message and sends no request.
        /// </summary>
        void withdrawlClick()
        {
            decimal Amount;
            if (!decimal.TryParse(mAmount.InnerComponent.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out Amount))
                return;
            mWithdrawl.Visible = false;
            mAnimation.Visible = true;
            // Stored before the call so that withdrawlEnd can recognise this request as the
            // current one.
            mRequest = new AppWithdrawalRequestData(Amount, this.Game.Config.WithdrawlPaymentMethod);
            this.Game.Model.MyAccountModel.WithdrawlRequest(mRequest, this.withdrawlEnd);
        }






        GUIAlignedField mAmount;
        GUIButton mWithdrawl;
        GUILoadingAnimation mAnimation;
        AppWithdrawalRequestData mRequest;
    }
}
