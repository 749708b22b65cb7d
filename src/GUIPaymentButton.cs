/*
 * Shows a deposit button and a loading spinner that share the same layout slot, so SetLoading
 * shows one and hides the other. The constructor sets neither component's visibility.
 */
namespace AssemblyCSharp
{
    public class GUIPaymentButton : GUILayoutPanel
    {
        public GUIPaymentButton(PrivotiaApplicationBase app, string name) : base(app, name, AppLayoutNames.Unity_Payment_Button) {
            AddChild(Payment = new GUIButton(app, AppLayoutNames.Unity_Button_Deposit, app.Resources.SpriteSheetCommon.Unity_Btm_BTN_Deposit.Name));
            AddChild(Loading = new GUILoadingAnimation(app, AppLayoutNames.Unity_Button_Deposit, app.Resources.SpriteSheetCommon.Unity_Loading_Round_small.Name));
        }
        #region Getters and Setters
        public GUIButton Payment { get; private set; }
        public GUILoadingAnimation Loading { get; private set; }
        #endregion
        #region Public methods
        /// <summary>
        /// Controls loading state visibility
        /// </summary>
        /// <param name="val">if set to <c>true</c> [value].</param>
        public void SetLoading(bool val)
        {
            // true hides the button and shows the spinner; false does the reverse.
            Payment.Visible = !val;
            Loading.Visible = val;
        }
        #endregion
    }
}
