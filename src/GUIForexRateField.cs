/*
 * A fixed currency-input layout holding a caption label above a value label; both are exposed for
 * callers to fill.
 */
namespace AssemblyCSharp
{
    public class GUIForexRateField : GUILayoutPanel
    {
        public GUIForexRateField(
            PrivotiaApplicationBase app,
            string name):
            base(app, AppLayoutNames.Unity_Layout_Currency_Input)
        {
            AddChild(Caption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.ComboCaptionFont));
            AddChild(Data = new GUILabel(app, AppLayoutNames.Unity_Field_Regular, string.Empty, app.Resources.CurrencyInputBaseFont));            
        }

        /// <summary>
        /// The private setters let callers change the labels' text but not replace the labels.
        /// </summary>
        public GUILabel Caption { get; private set; }

        public GUILabel Data { get; private set; }
    }
}
