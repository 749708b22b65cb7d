/*
 * A panel with a caption and a total estimated profit, where the total is split into two text
 * spans with different fonts: the formatted amount and the connection's currency name. SetProfits
 * fills both spans.
 */
using System;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIProfitsContainer : GUIBackgroundLayoutPanel
    {
        private GUILabel mCaption;
        private GUISpannableLabel mTotal;
        private GUIImage mIcon;

        public GUIProfitsContainer(PrivotiaApplicationBase app, string name)
            : base(app, name, AppLayoutNames.Unity_Container_Profits, null)
        {
            this.OverrideMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
            AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Btm_TotalCaption, String.Empty, app.Resources.ProfitsContainerFont));
            this.mCaption.SetResourceText(app.NativeTerms.downloadApp.totalEstimatedProfits);
            mCaption.Alignment = TextAnchor.MiddleLeft;

            AddChild(mTotal = new GUISpannableLabel(app, AppLayoutNames.Unity_Btm_Total));
            mTotal.Align = TextAnchor.MiddleCenter;
            // Span 0 holds the amount and span 1 the currency, and SetProfits addresses them by
            // these indexes, so the order in which they are added matters.
            mTotal.AddStringSpan(String.Empty, app.Resources.ProfitsContainerTotalFont);
            mTotal.AddStringSpan(String.Empty, app.Resources.ProfitsContainerTotalCurrencyFont);
        }

        public void SetProfits(string game, decimal amount)
        {
            mTotal.SetItemValue(0, Game.Model.FormatCurrency(amount));
            if (Game.Model.Connection.CurrencyType != null)
            {
                // The leading space separates the currency from the amount, and when there is no
                // currency type the span is emptied so an earlier currency is not left showing.
                mTotal.SetItemValue(1, " " + Game.Model.Connection.CurrencyType);
            }
            else
            {
                mTotal.SetItemValue(1, String.Empty);
            }
        }

        public override void RefreshData()
        {
            base.RefreshData();
        }
    }
}
