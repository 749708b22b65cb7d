/*
 * Builds the top strip of the sixty-second screen: an amount input and an expiry multi-select.
 * Changes to either are pushed into the owning container through SetPrice and SetExpiry. The strip
 * also keeps a money policy for the amount input. That policy is rebuilt from the current rule
 * whenever the rule changes, game data refreshes, or the user logs in or out.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUI60SecondsTopView : GUIAbstractPlatformTopView
    {


        public GUI60SecondsTopView(PrivotiaApplicationBase app, GUI60SecondPlatformContainer sixtySec)
            : base(app, AppLayoutNames.Unity_Binary_Container_Top, AppLayoutNames.Unity_60sec_Container_Top, app.Resources.SpriteSheetCommon.Unity_Black_bg.Name)
        {
            this.DefaultMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
            mContainer = sixtySec;
            AddChild(mCurrency = new GUICurrencyInput_Policy(AppLayoutNames.Unity_Layout_Currency_Input, app));
            mCurrency.Alignment = TextAnchor.MiddleCenter;
            mCurrency.SetFontInfo(app.Resources.SixtySecondsTopViewFont);
            mExpiry = new GUIExpiryMultiSelect(app, AppLayoutNames.Unity_60sec_Multiselect_Expiry);
            mExpiry.TimeMultiSelect.OnItemSelected += TimeSelected;
            mCurrency.ValueChanged += CurrencyValueChange;

            AddChild(mExpiry);

            // Re-running SetRule on login and logout rebuilds the money policy with the same rule.
            Game.Model.Connection.OnLoggedIn += (sender,e) => SetRule(mRule);
            Game.Model.Connection.OnLoggedOut += (sender,e) => SetRule(mRule);

        }

        void CurrencyValueChange(object sender, EventArgs e)
        {
            mContainer.SetPrice(mCurrency.Value);
        }

        /// <summary>
        /// The item id holds the expiry as an integer string. If it fails to parse, the error is
        /// logged, the container's expiry is reset to -1 and the selection is cleared.
        /// </summary>
        void TimeSelected(object sender, MultiSelectItemSelectedEventArgs e)
        {
            try
            {
                var time = int.Parse(e.Id);
                mContainer.SetExpiry(time);
            }
            catch (Exception ex)
            {
                GameLogger.ErrorLog("exception at 60 sec time selection " + ex.ToString());
                mContainer.SetExpiry(-1);
                this.mExpiry.TimeMultiSelect.SelectedItem = null;
            }
        }




        /// <summary>
        /// This must run before SetRule can build a policy, because SetRule skips that step while
        /// mGameLogic is null.
        /// </summary>
        public void SetGameLogic(App60SecondGame game)
        {
            mGameLogic = game;


            mGameLogic.GameDataRefresh += dataRefresh;
            mCurrency.Policy = mPolicy.Proxy;
        }



        void dataRefresh(object sender, EventArgs e)
        {
            GameLogger.DebugLog("dataRefresh", mRule);
            this.SetRule(mRule);
        }





        void UpdateExpiry()
        {
            mExpiry.RefreshData();
        }

        /// <summary>
        /// Once the clock is within one second of the rule's end time, the container is asked to
        /// reload rules. The check repeats on every Update while the condition holds.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (mRule != null)
            {
                if (this.Game.Model.Time.UtcNow > mRule.endTime.Value - TimeSpan.FromSeconds(1))
                {
                    this.mContainer.RefreshRules();
                }
            }
        }

        public string GetSelected()
        {
            return this.mExpiry.TimeMultiSelect.SelectedItem;
        }

        public void SelectItem(string item)
        {
            this.mExpiry.TimeMultiSelect.SelectAndInvoke(item);
        }

        public void SelectFirst()
        {
            this.mExpiry.TimeMultiSelect.SelectAndInvoke(0);
        }

        public override void RefreshData()
        {
            base.RefreshData();
            UpdateExpiry();
        }

        void loggedIn(object sender, PlatformLoggedInEventArgs e)
        {
            SetRule(mRule);
        }
        /// <summary>
        /// Carries the amount already in the input over to the new policy. The old linked policy's
        /// value, or 0 if there is none, seeds the SixtySecMoneyPolicy.
        /// </summary>
        public void SetRule(AppPlatfrom60SecRule rule)
        {
            mRule = rule;
            UpdateExpiry();
            if(mPolicy != null && mRule != null && mGameLogic != null)
            {
                decimal curPrice = 0;
                if(mPolicy.LinkedObject != null)
                {
                    curPrice = mPolicy.LinkedObject.GetValue();
                }
                GameLogger.DebugLog("rule",mRule);
                mPolicy.LinkedObject= new SixtySecMoneyPolicy(Game.Model,mRule, mGameLogic, curPrice); 
            }
        }

        GUICurrencyInput_Policy mCurrency;
        GUIExpiryMultiSelect mExpiry;
        AppPlatfrom60SecRule mRule;
        App60SecondGame mGameLogic;
        GUI60SecondPlatformContainer mContainer;

        GameObjectLink<IGameMoneyChangePolicy> mPolicy = new GameObjectLink<IGameMoneyChangePolicy>();
    }
}
