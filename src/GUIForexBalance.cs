/*
 * A forex panel with an "Add Balance" caption, two tab buttons (Stop Loss and Take Profit), an
 * amount input, a rate field and an approve button. The two tabs are toggled in opposite states,
 * and Stop Loss starts selected. FillFromPosition keeps the given position and builds a stop-loss
 * policy from the forex rule the model links to that position. SetStopLoss selects the Stop Loss
 * tab again.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIForexBalance : GUILayoutPanel
    {
        private GUILabel mAddBalance;
        private GUIButton mStopLoss;
        private GUIButton mTakeProfit;
        private GUICurrencyInput_Policy mAmountInput;
        private GUIForexRateField mRateField;
        private GUIButton mApprove;

        /// <summary>
        /// The position most recently passed to FillFromPosition.
        /// </summary>
        AppPlatfromForexPosition mPosition;

        /// <summary>
        /// Built by FillFromPosition only when the position maps to an AppPlatformForexRule.
        /// </summary>
        AppForexStopLossPolicy mStopLossPolicy;
        AppForexTakeProfitPolicy mTakeProfitPolicy;

        AppForexGame mGame;

        public GUIForexBalance(PrivotiaApplicationBase app, string name) :
            base(app, name, AppLayoutNames.Unity_Forex_Balance)
        {
            AddChild(mAddBalance = new GUILabel(app, name, string.Empty, app.Resources.ForexAddBalanceCaptionFont));
            mAddBalance.SetResourceText("(t)Add Balance");
            AddChild(mStopLoss = new GUIButton(app, AppLayoutNames.Unity_Multiselect_Tab, null, app.Resources.SpriteSheetCommon.Unity_Multiselect_Top_Bg.Name));
            AddChild(mTakeProfit = new GUIButton(app, AppLayoutNames.Unity_Multiselect_Tab, null, app.Resources.SpriteSheetCommon.Unity_Multiselect_Top_Bg.Name));
            // The tabs are kept in opposite toggle states so that only one shows as selected.
            mTakeProfit.Toogle(false);
            mStopLoss.Toogle(true);

            mStopLoss.SetTextLayout(
                AppLayoutNames.Unity_Multiselect_Tab, 
                AppLayoutNames.Unity_Label_Data);
            mStopLoss.SetTextResources(app.Resources.ForexAddBalanceTabFont, TextAnchor.MiddleCenter, "(t)Stop Loss");

            mTakeProfit.SetTextLayout(
                AppLayoutNames.Unity_Multiselect_Tab,
                AppLayoutNames.Unity_Label_Data);
            mTakeProfit.SetTextResources(app.Resources.ForexAddBalanceTabFont, TextAnchor.MiddleCenter, "(t)Take Profit");

            AddChild(mApprove = new GUIButton(app, AppLayoutNames.Unity_Button_Approve, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            AddChild(mAmountInput = new GUICurrencyInput_Policy( AppLayoutNames.Unity_ChangeAmount, app));
            AddChild(mRateField = new GUIForexRateField(app, AppLayoutNames.Unity_ChangeRate));

            // The forex game model is cached here; FillFromPosition reads its multiplier.
            mGame = Game.Model.ForexGameModel;
        }

        void FillFromPosition(AppPlatfromForexPosition position)
        {
            mPosition = position;

            // If the position's option is not an AppPlatformForexRule, the cast gives null and the
            // method returns after storing the position, leaving any earlier policy in place.
            var rule = Game.Model.ForexGameModel.OptionFromPosition(position) as AppPlatformForexRule;

            if (rule == null)
            {
                return;
            }

            mStopLossPolicy = new AppForexStopLossPolicy(Game.Model, rule, mGame.GetForexMultiplier(),0);
        }


        /// <summary>
        /// Sets the same toggle state the constructor applies.
        /// </summary>
        public void SetStopLoss()
        {
            mStopLoss.Toogle(true); 
            mTakeProfit.Toogle(false);
        }
    }
}
