/*
 * Card expiration picker built from two combos, month and year, with a caption and an error label.
 * Month items are localized names in calendar order, so the selected index plus one is the month
 * number. Year items run from the current year for twenty years, and the year is read back from
 * the selected item's tag. FillError switches between the normal and error layouts, attaching the
 * error label only in the error layout. Clear empties the error text and resets both selections.
 */
using System;
namespace AssemblyCSharp
{
    public class GUICardExpirationInput : GUILayoutPanel, IErrorClearable
    {

        /// <summary>
        /// Twelve localized names, January first. GetExpirationMonth relies on this order.
        /// </summary>
        private string[] Months;
        private string[] Years;

        public GUICardExpirationInput(PrivotiaApplicationBase app, string name):
        base(app, name, AppLayoutNames.Unity_Container_Input_Expiration)
        {

            

            Months = new string[]
            { 
                app.NativeTerms.downloadApp.DepositNewCardExpirationJanuary,
                app.NativeTerms.downloadApp.DepositNewCardExpirationFebruary,
                app.NativeTerms.downloadApp.DepositNewCardExpirationMarch,
                app.NativeTerms.downloadApp.DepositNewCardExpirationApril,
                app.NativeTerms.downloadApp.DepositNewCardExpirationMay,
                app.NativeTerms.downloadApp.DepositNewCardExpirationJune,
                app.NativeTerms.downloadApp.DepositNewCardExpirationJuly,
                app.NativeTerms.downloadApp.DepositNewCardExpirationAugust,
                app.NativeTerms.downloadApp.DepositNewCardExpirationSeptember,
                app.NativeTerms.downloadApp.DepositNewCardExpirationOctober,
                app.NativeTerms.downloadApp.DepositNewCardExpirationNovember,
                app.NativeTerms.downloadApp.DepositNewCardExpirationDecember
            };


            this.Month = GUICombobox.CreateDefaultWhite(app, AppLayoutNames.Unity_Input_field);
            this.Year = GUICombobox.CreateDefaultWhite(app, AppLayoutNames.Unity_Input_field_2);



            this.Month.InnerItem.Selected.ToogleLabel(false);
            this.Month.AutoList = true;
            this.Year.InnerItem.Selected.ToogleLabel(false);
            this.Year.AutoList = true;

            // Twenty entries starting at the current year: if DateTime.Now.Year is Y, the items
            // are Y through Y+19.
            Years = new string[20];

            int thisYear, i;
            thisYear = DateTime.Now.Year;

            for (i = 0; i < Years.Length; i++)
            {
                Years[i] = (thisYear + i).ToString();
            }


            this.Month.Items.SetItems(ListItemCreator.FromStrings(app, Months, app.Resources.CardExpirationComboFont), false);
            this.Year.Items.SetItems(ListItemCreator.FromStrings(app, Years, app.Resources.CardExpirationComboFont), false);

            this.Month.Items.EnterDrag = true;
            


            AddChild(Month);
            AddChild(Year);
            AddChild(Caption = new GUILabel(app, AppLayoutNames.Unity_Label_Caption, string.Empty, app.Resources.ExpirationInputCaptionFont));
            // Created but not added as a child here; MakeError attaches it and MakeNormal removes
            // it.
            Error = new GUILabel(app, AppLayoutNames.Unity_Field_Input_Row_Error, string.Empty, app.Resources.CardExpirationInputErrorFont);
            Error.Alignment = UnityEngine.TextAnchor.MiddleLeft;
            Caption.SetResourceText(app.NativeTerms.mobileApps.expiration);
            Caption.Alignment = UnityEngine.TextAnchor.MiddleLeft;
            
        }



        public GUICombobox Month
        {
            get;
            private set;
        }

        public GUICombobox Year
        {
            get;
            private set;
        }

        public GUILabel Caption
        {
            get;
            private set;
        }

        public GUILabel Error
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null until SetInputValidator is called from outside.
        /// </summary>
        public GUICardExpirationInputValidator InputValidator
        {
            get;
            private set;
        }

        public void SetFontInfo(GameFontInfo labelFont, GameFontInfo inputFont, GameFontInfo errorFont)
        {
            this.Month.InnerItem.Selected.SetFontInfo(inputFont);
            this.Year.InnerItem.Selected.SetFontInfo(inputFont);
            Caption.SetFontInfo(labelFont);
            Error.SetFontInfo(errorFont);

        }

        /// <summary>
        /// Only empties the error text. The error layout, if active, stays until FillError runs
        /// again.
        /// </summary>
        public void Clear()
        {
            ClearError();
            this.Month.SelectedIndex = -1;
            this.Year.SelectedIndex = -1;
        }

        public void SetInputValidator(GUICardExpirationInputValidator validator)
        {
            InputValidator = validator;
        }


        #region IErrorClearable implementation

        public void ClearError()
        {
            Error.Text = string.Empty;
        }

        #endregion

        /// <summary>
        /// An ExpMonth error takes precedence over ExpYear, so only one message shows. If neither
        /// key exists, the normal layout is restored. The value is cast straight to a string.
        /// </summary>
        public void FillError(System.Collections.Generic.IDictionary<string, LitJson.JsonData> errors)
        {
            LitJson.JsonData item;

            if (errors.TryGetValue("ExpMonth", out item))
            {
                MakeError((string)item);
            }
            else if (errors.TryGetValue("ExpYear", out item))
            {
                MakeError((string)item);
            }
            else
            {
                MakeNormal();
            }


        }

        private void MakeError(string term)
        {
            // The error layout is applied before the label is added and given its text.
            ChangeLayout(AppLayoutNames.Unity_Container_Input_Expiration_error);
            AddChild(Error);
            Error.SetResourceText(term);
        }

        private void MakeNormal()
        {
            RemoveChild(Error);
            ChangeLayout(AppLayoutNames.Unity_Container_Input_Expiration);
        }

        public int GetExpirationMonth()
        {
            // Index 0 (January) gives 1, and no selection (-1) gives 0.
            return this.Month.SelectedIndex + 1;
        }

        public string GetExpirationYear()
        {
            // Returns null with no year selected; otherwise returns the item's tag as a string.
            if (Year.SelectedItem == null)
                return null;
            return (string)Year.SelectedItem.Tag;

        }
    }

}
