/*
 * Lays out the bottom bar: the balance panel, the user details, the clock and one button that
 * reads login while disconnected and deposit once connected. Update polls the connection each
 * frame to relabel the button, and a short countdown armed when the connection initializes
 * triggers one extra layout pass. OnLayout moves the user panel right when the clock text is wider
 * than its slot. A click either starts the login flow or, when deposits are offered, opens a
 * configured web page or the in-app deposit screen.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIButtomContainer : GUIBackgroundLayoutPanel,IMVCItem
    {
        public GUIBalanceContainer mBalance{get;private set; }
        private GUIButton mDeposite;
        private GUIContainerUser mUser;
        private GUITimeContainer mTime;

        public GUIButtomContainer(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Container_Details, AppLayoutNames.Unity_Container_Details, null)
        {
            this.AddChild(mBalance = new GUIBalanceContainer(app));
            AddChild(mUser = new GUIContainerUser(app));
            AddChild(mTime = new GUITimeContainer(app));
            AddChild(mDeposite = new GUIButton(app, AppLayoutNames.Unity_Btm_BTN_Deposit, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            mDeposite.HorizontalStretch = true;
            mDeposite.SetTextResources(app.Resources.BottomContainerButtonFont, TextAnchor.MiddleCenter, app.NativeTerms.mobileApps.login);
            mDeposite.OnClick += this.loginClick;
        }

        public void Initialize()
        {
            Game.Model.Connection.OnInitialized += delegate
                {
                    // With the value 1, the next Update lowers it to 0 and the Update after that
                    // requests the layout and lowers it to -1, so exactly one extra layout runs,
                    // two frames after initialization.
                    mNextUpdate = 1;
                };
        }

        /// <summary>
        /// A value of -1 means no layout is pending, and only the handler in Initialize arms it.
        /// </summary>
        private int mNextUpdate = -1;

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);

            // The clock needs the measured width of the time text plus that of the date text; for
            // example 60 + 80 = 140 in a 120-wide slot gives a delta of 20, so the user panel
            // moves 20 to the right.
            var timeWidth = this.mTime.Time.MessureText(mTime.Time.Text).x + mTime.Date.MessureText(mTime.Date.Text).x;
            var delta = timeWidth - mTime.Position.width;
            if (delta > 0)
            {
                var pos = mUser.Position;
                pos.x += delta;
                mUser.Position = pos;
            }
        }

        protected override void Update()
        {
            base.Update();
            if (mNextUpdate >= 0)
            {
                if (mNextUpdate == 0)
                {
                    this.RequestLayout();
                }
                mNextUpdate--;
            }
            // The button is changed only when the login state changes, not every frame, and
            // mIsLogin starts false to match the login label set in the constructor.
            if (this.Game.Model.Connection.IsLoggedIn != this.mIsLogin)
            {
                this.mIsLogin = Game.Model.Connection.IsLoggedIn;
                if (this.mIsLogin)
                {
                    this.mDeposite.SetTextResources(Game.Resources.BottomContainerButtonFont, TextAnchor.MiddleCenter, Game.NativeTerms.mobileApps.deposit);
                    if(!Game.Config.HideDepositOption){
                        
                    }else{
                        mDeposite.Visible=false;
                    }
                }
                else
                {
                    this.mDeposite.SetTextResources(Game.Resources.BottomContainerButtonFont, TextAnchor.MiddleCenter, Game.NativeTerms.mobileApps.login);
                    // Visibility is restored on logout because the logged-in branch hides the
                    // button when the deposit option is turned off.
                    this.mDeposite.Visible = true;
                }
            }
        }

        private bool mIsLogin = false;

        private void loginClick()
        {
            if (!Game.Model.Connection.IsLoggedIn)
            {
                Game.Model.UserModel.StartLoginFlow();
            }
            else
            {
                // With the deposit option hidden, a click while logged in does nothing.
                if(!Game.Config.HideDepositOption){
                    // A redirect that is null, empty or "-" counts as unset, and the click falls
                    // back to the in-app deposit screen.
                    if(Game.Config.UnsecureDepositeRedirect!=null && Game.Config.UnsecureDepositeRedirect!="-" && Game.Config.UnsecureDepositeRedirect!=String.Empty){
                        string param=String.Empty;
                        if(Game.Model.Config.UnsecureDepositeRedirectIncludeCustomerId){
                            // For example, a customer id of 42 opens the redirect address followed
                            // by ?customerId=42.
                            param+="?customerId="+Game.Model.CustomerSpecificData.id.Value;
                        }
                        Application.OpenURL(Game.Config.UnsecureDepositeRedirect+param);
                    }else{
                        ((PrivotiaApplication)this.Game).MainScreen.GoToDepositScreen();
                    }
                }
            }
        }
    }
}
