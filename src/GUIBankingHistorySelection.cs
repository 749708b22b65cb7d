/*
 * Provides a banking-history filter panel with From and To calendar dropdowns and a
 * transaction-type combobox. Every selection change in any of the three raises Requery. The two
 * date handlers keep the range ordered by moving the date just picked back onto the other date.
 * The transaction types are loaded only when the model's connection reports it is initialized, so
 * the combobox stays empty until then.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIBankingHistorySelection : GUILayoutPanel
    {
        #region Constructors

        public GUIBankingHistorySelection(PrivotiaApplicationBase app, string name)
            : base(app, name, AppLayoutNames.Unity_Combo_Container_expired)
        {

            DefaultMatcher = new GameCustomAnchorMatcher(new Vector2(1, 0), true);

            this.AddChild(From = GUICalendarDropDown.CreateDefaultWhite(app, AppLayoutNames.Unity_Calendar_Dropdown));
            From.InnerItem.Caption.SetResourceText(app.NativeTerms.downloadApp.BankingHistoryFrom);
            From.InnerItem.Caption.Alignment = TextAnchor.MiddleCenter;
            From.InnerItem.Caption.WordWrap = true;
            From.InnerItem.Caption.TextClip = true;
            From.ItemSelected += FromItemSelect;

            this.AddChild(To = GUICalendarDropDown.CreateDefaultWhite(app, AppLayoutNames.Unity_Combo2));
            To.InnerItem.Caption.SetResourceText(app.NativeTerms.downloadApp.BankingHistoryTo);
            To.ItemSelected += ToItemSelected;
            To.InnerItem.Caption.Alignment = TextAnchor.MiddleCenter;
            To.InnerItem.Caption.WordWrap = true;
            To.InnerItem.Caption.TextClip = true;

            this.AddChild(Transaction = GUICombobox.CreateDefaultFormWhite(app, AppLayoutNames.Unity_Combo_dropdown));
            Transaction.InnerItem.Caption.Alignment = TextAnchor.MiddleCenter;
            Transaction.InnerItem.Caption.WordWrap = true;
            Transaction.InnerItem.Caption.TextClip = true;
            Transaction.InnerItem.Caption.SetResourceText(app.NativeTerms.downloadApp.BankingHistoryType);
            Transaction.InnerItem.Selected.Alignment = TextAnchor.MiddleLeft;
            Transaction.InnerItem.Selected.SetFontInfo(app.Resources.BankingHistorySelectionComboFontWhite);
            Transaction.InnerItem.Selected.ToogleLabel(true);
            Transaction.ItemSelected += itemSelected;
            Transaction.AutoList = false;

            // Item loading waits for this event because the transaction types come from the
            // banking model once the connection is ready.
            app.Model.Connection.OnInitialized += initialized;

            From.InnerItem.Caption.SetFontInfo(app.Resources.BankingHistoryComboCaptionFont);
            From.InnerItem.Selected.SetFontInfo(app.Resources.BankingHistoryComboSelectedFont);

            To.InnerItem.Caption.SetFontInfo(app.Resources.BankingHistoryComboCaptionFont);
            To.InnerItem.Selected.SetFontInfo(app.Resources.BankingHistoryComboSelectedFont);

            Transaction.InnerItem.Caption.SetFontInfo(app.Resources.BankingHistoryComboCaptionFont);
            Transaction.InnerItem.Selected.SetFontInfo(app.Resources.BankingHistoryComboSelectedFont);

        }

        #endregion (Constructors)

        #region Properties

        /// <summary>
        /// Carries no data; listeners get the current filter values through From, To and
        /// Transaction.
        /// </summary>
        public event Action Requery;

        public GUICalendarDropDown From { get; private set; }

        public GUICalendarDropDown To { get; private set; }

        public GUICombobox Transaction { get; private set; }

        #endregion (Properties)

        #region EventHandlers

        /// <summary>
        /// Any transaction-type choice triggers a requery, with no further checks.
        /// </summary>
        private void itemSelected(object sender, GameItemSelectedEventArgs e)
        {
            if (Requery != null)
                Requery();
        }

        /// <summary>
        /// If the new From date is later than To, From is set to To's date; for example, picking
        /// the 10th while To is the 5th sets From to the 5th. Only the calendar dates are compared,
        /// so times of day are ignored. A cleared date or a missing To skips the check but still
        /// requeries.
        /// </summary>
        private void FromItemSelect(DateTime? t)
        {
            if (t.HasValue)
            {
                if (To.Selection.HasValue)
                {
                    if (t.Value.Date > To.Selection.Value.Date)
                    {
                        From.Select(To.Selection.Value);
                    }
                }
            }
            if (Requery != null) 
                Requery();
        }

        /// <summary>
        /// Mirrors FromItemSelect: a To date earlier than From is set to From's date, for example
        /// the 3rd with From on the 5th becomes the 5th.
        /// </summary>
        private void ToItemSelected(DateTime? t)
        {
            if (t.HasValue)
            {
                if (From.Selection.HasValue)
                {
                    if (t.Value.Date < From.Selection.Value.Date)
                    {
                        To.Select(From.Selection.Value);
                    }
                }
            }

            if (Requery != null) 
                Requery();
        }

        #endregion (EventHandlers)

        #region Methods

        /// <summary>
        /// Fills the transaction types once the connection is initialized.
        /// </summary>
        private void initialized(object sender, EventArgs e)
        {
            // Items are built with the panel's own combo font, so they match the selection caption
            // styling.
            List<GUIComponent> items = ListItemCreator.FromTransactionTypes(Game, Game.Model.BankingModel.TransactionTypes, Game.Resources.BankingHistorySelectionComboFont);
            Transaction.Items.SetItems(items, true);
            // Only a non-empty list gets its first entry preselected; an empty list leaves the
            // selection as it was.
            if (items.Count > 0)
                Transaction.SelectedIndex = 0;
        }

        /// <summary>
        /// Adds nothing to the base refresh; filter changes are reported only through Requery.
        /// </summary>
        public override void RefreshData()
        {
            base.RefreshData();
        }
        #endregion (Methods)
    }
}
