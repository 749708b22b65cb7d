/*
 * Payout box for the binary game: a background fill, a payout value with its caption above, and a
 * percent value with its caption below, all aligned middle-left. The values start as "N/A" and are
 * exposed through Payout and Percent for callers to set.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIPayoutContainerBinary : GUILayoutPanel
    {
        private GUIImage mBackground;

        private GUILabel mPayoutCaption;

        private GUILabel mPercentCaption;

        public GUILabel Payout { get; private set; }

        public GUILabel Percent { get; private set; }

        public GUIPayoutContainerBinary(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Binary_Label_Payout)
        {
            this.AddChild(mBackground = new GUIImage(app, "Fill", app.Resources.SpriteSheetCommon.Layout.Name));
            this.AddChild(this.Payout = new GUILabel(app, AppLayoutNames.Unity_Label_Payout, "N/A", app.Resources.PayoutContainerBinaryPayoutFont));
            this.AddChild(mPayoutCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption_Top, string.Empty, app.Resources.PayoutContainerBinaryFont));
            // The caption text is set from a resource term rather than the empty string given to
            // the constructor.
            mPayoutCaption.SetResourceText(app.NativeTerms.mobileApps.payout);
            this.AddChild(this.Percent = new GUILabel(app, AppLayoutNames.Unity_Label_Percent, "N/A", app.Resources.PayoutPotentialPayoutFont));
            this.AddChild(mPercentCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption_bottom, string.Empty, app.Resources.PayoutContainerBinaryFont));
            mPercentCaption.SetResourceText(app.NativeTerms.mobileApps.potentialPayout);
            this.Payout.Alignment = TextAnchor.MiddleLeft;
            this.mPayoutCaption.Alignment = TextAnchor.MiddleLeft;
            this.Percent.Alignment = TextAnchor.MiddleLeft;
            this.mPercentCaption.Alignment = TextAnchor.MiddleLeft;

            // Each time terms load, the bottom caption is replaced by the potential-payout and
            // protected-amount terms joined with " / ".
            app.TermsLoaded += () =>
            {
                mPercentCaption.Text = app.ResourceManager.InternalGetStringResource(app.NativeTerms.mobileApps.potentialPayout) + " / " +
                                       app.ResourceManager.InternalGetStringResource(app.NativeTerms.mobileApps.protectedAmount);
            };
        }
    }
}
