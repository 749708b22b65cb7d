/*
 * Shows and edits the customer's personal details: first and last name, currency, country, email
 * and phone, plus a password line. Fields start locked. ToogleLock switches between view and edit,
 * and each field stays read-only when the config marks it so. RefreshData fills the country and
 * currency lists and, outside edit mode, loads the stored customer data into the fields.
 * CreateUpdateRequest reads the edited values back into a request, and ShowErrors puts the
 * server's per-field errors beside the matching fields.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using LitJson;

namespace AssemblyCSharp
{
    public class GUIPersonalDetailsItems : GUIListPanel, IMVCItem
    {

        public GUIPersonalDetailsItems(PrivotiaApplicationBase app, string name) : base(app, name)
        {

            AddChild(mFirstName = new GUIAlignedField(app, string.Empty, app.NativeTerms.mobileApps.firstName));
            mFirstName.mLabel.SetFontInfo(app.Resources.PersonalDetailsLabelFont);
            mFirstName.InnerComponent.SetFontInfo(app.Resources.PersonalDetailsSecondaryFont);
            mFirstName.InnerComponent.SetCaretColor(Color.black);

            AddChild(mLastName = new GUIAlignedField(app, string.Empty, app.NativeTerms.mobileApps.lastName));
            mLastName.mLabel.SetFontInfo(app.Resources.PersonalDetailsLabelFont);
            mLastName.InnerComponent.SetFontInfo(app.Resources.PersonalDetailsSecondaryFont);
            mLastName.InnerComponent.SetCaretColor(Color.black);

            AddChild(mCurrency = new GUIAlignedCombobox(app, string.Empty, app.NativeTerms.mobileApps.currency));
            mCurrency.mLabel.SetFontInfo(app.Resources.PersonalDetailsLabelFont);
            mCurrency.InnerComponent.InnerItem.Selected.SetFontInfo(app.Resources.PersonalDetailsSecondaryFont);

            AddChild(mCountry = new GUIAlignedCombobox(app, string.Empty, app.NativeTerms.mobileApps.country));
            mCountry.mLabel.SetFontInfo(app.Resources.PersonalDetailsLabelFont);
            mCountry.InnerComponent.InnerItem.Selected.SetFontInfo(app.Resources.PersonalDetailsSecondaryFont);

            AddChild(mEmail = new GUIAlignedField(app, string.Empty, app.NativeTerms.mobileApps.email));
            mEmail.mLabel.SetFontInfo(app.Resources.PersonalDetailsLabelFont);
            mEmail.InnerComponent.SetFontInfo(app.Resources.PersonalDetailsSecondaryFont);
            mEmail.InnerComponent.SetCaretColor(Color.black);

            AddChild(mPhone = new GUIAlignedField(app, string.Empty, app.NativeTerms.mobileApps.phoneNumberTitle));
            mPhone.mLabel.SetFontInfo(app.Resources.PersonalDetailsLabelFont);
            mPhone.InnerComponent.SetFontInfo(app.Resources.PersonalDetailsTextFieldFont);
            mPhone.InnerComponent.SetCaretColor(Color.black);

            AddChild(mPasswordLine = new GUIPasswordInputLine(app, string.Empty));
            mPasswordLine.SetFontInfo(app.Resources.PersonalDetailsLabelFont,app.Resources.PersonalDetailsChangePasswordLinkFont);

            // Fields start in view mode, which also sets mIsEditMode to false so that RefreshData
            // fills them from customer data.
            ToogleLock(true);
            mCountry.InnerComponent.AutoList = true;

        }

        /// <summary>
        /// Keys are matched in the mixed case the server uses, such as "FirstName" and "email". A
        /// field whose key is absent gets an empty error, so errors from an earlier attempt are
        /// cleared. The currency field receives no error.
        /// </summary>
        public void ShowErrors(JsonData errors)
        {
            var dic = errors.AsDictionary();
            DoField("FirstName", mFirstName, dic);
            DoField("LastName", mLastName, dic);
            DoField("email", mEmail, dic);
            DoField("Phone", mPhone, dic);
            DoField("Country", mCountry, dic);
        }


        /// <summary>
        /// Combobox overload used for the country field. It does the same lookup and clears the
        /// error when the key is missing.
        /// </summary>
        void DoField(string postKey, GUIAlignedCombobox field, System.Collections.Generic.IDictionary<string, JsonData> dic)
        {
            JsonData error;
            if (!dic.TryGetValue(postKey, out error))
            {
                field.SetError(string.Empty);
                return;
            }
            field.SetError(error.ToString());
        }

        void DoField(string postKey, GUIAlignedField field, System.Collections.Generic.IDictionary<string, JsonData> dic)
        {
            JsonData error;
            if (!dic.TryGetValue(postKey, out error))
            {
                field.SetError(string.Empty);
                return;
            }


            field.SetError(error.ToString());
        }
        public void ToogleLock(bool locked)
        {
            // A field is locked if the whole panel is locked or the config marks it read-only. For
            // example, with locked false and PersonalDetailsReadOnly("email") true, email stays a
            // label while the other fields become editable.
            mIsEditMode = !locked;
            mFirstName.InnerComponent.ToogleLabel(locked || Game.Config.PersonalDetailsReadOnly("firstName"));
            mLastName.InnerComponent.ToogleLabel(locked || Game.Config.PersonalDetailsReadOnly("lastName"));
            mEmail.InnerComponent.ToogleLabel(locked || Game.Config.PersonalDetailsReadOnly("email"));
            mPhone.InnerComponent.ToogleLabel(locked || Game.Config.PersonalDetailsReadOnly("phone"));
            ToogleCombo(this.mCurrency, locked || Game.Config.PersonalDetailsReadOnly("currency"));
            ToogleCombo(this.mCountry, locked || Game.Config.PersonalDetailsReadOnly("country"));
        }




        /// <summary>
        /// Country falls back to the value in the stored customer data. If the combo has a
        /// selection whose tag has an id, that numeric id replaces it as a string. Currency is not
        /// part of the request.
        /// </summary>
        public AppCustomerDetailsDataRequest CreateUpdateRequest()
        {
            string country = string.Empty;
            var data = Game.Model.CustomerSpecificData;
            if (data != null)
            {
                country = data.Country;
            }

            if (mCountry.InnerComponent.SelectedItem != null)
            {
                var tag = mCountry.InnerComponent.SelectedItem.Tag as AppPlatformCountryObject;
                if (tag != null)
                {
                    if (tag.id.HasValue)
                    {
                        country = tag.id.Value.ToString();
                    }
                }
            }

            return new AppCustomerDetailsDataRequest(this.mEmail.InnerComponent.Text, this.mFirstName.InnerComponent.Text, this.mLastName.InnerComponent.Text, country, this.mPhone.InnerComponent.Text);
        }

        /// <summary>
        /// A locked combo shows its selection as a left-aligned label with no background and takes
        /// no input. An unlocked combo is centred, shows its background and is enabled. The font is
        /// the same in both states.
        /// </summary>
        void ToogleCombo(GUIAlignedCombobox combo, bool locked)
        {
            if (locked)
            {
                combo.InnerComponent.InnerItem.Selected.Alignment = TextAnchor.MiddleLeft;
                combo.InnerComponent.InnerItem.Selected.SetFontInfo(Game.Resources.PersonalDetailsComboBoxFont);
                combo.InnerComponent.InnerItem.Selected.ToogleLabel(true);
                combo.InnerComponent.InnerItem.mBackground.Visible = false;
                combo.InnerComponent.InnerItem.Enabled = false;
            }
            else
            {
                combo.InnerComponent.InnerItem.Selected.Alignment = TextAnchor.MiddleCenter;
                combo.InnerComponent.InnerItem.Selected.SetFontInfo(Game.Resources.PersonalDetailsComboBoxFont);
                combo.InnerComponent.InnerItem.Selected.ToogleLabel(false);
                combo.InnerComponent.InnerItem.mBackground.Visible = true;
                combo.InnerComponent.InnerItem.Enabled = true;
            }

        }


        public void FillFromCustomerData(AppPlatformCustomerData data)
        {
            // Only the first entry of data.data.customers is read.
            var customer = data.data.customers[0];


            mFirstName.InnerComponent.Text = customer.FirstName;
            mLastName.InnerComponent.Text = customer.LastName;
            // Country is stored as a numeric id string and is looked up in the connection's
            // country list to get the name the combo shows. For Country "12", the item with id 12
            // supplies the name. A non-numeric value, a missing list or no match leaves the name
            // empty.
            var countryName = string.Empty;
            if(customer.Country != null)
            {
                int id;
                if(int.TryParse(customer.Country,out id))
                {
                    if(Game.Model.Connection.Countries != null)
                    {
                        foreach(var item in Game.Model.Connection.Countries)
                        {
                            if(item != null)
                            {
                                if(item.id.HasValue)
                                {
                                    if(id == item.id.Value)
                                    {
                                        countryName = item.name;
                                        break;
                                    }
                                }
                            }
                        }
                    }


                }
            }
            mCountry.InnerComponent.SelectText(countryName, false);
            mCurrency.InnerComponent.SelectText(customer.currency, false);
            mEmail.InnerComponent.Text = customer.email;
            mPhone.InnerComponent.Text = customer.Phone;
        }

        /// <summary>
        /// The list items are rebuilt before customer data is applied, and FillFromCustomerData
        /// then selects country and currency by text among them.
        /// </summary>
        public override void RefreshData()
        {
            var countries = Game.Model.Connection.Countries;
            if(countries != null)
            {
                var listItems = ListItemCreator.FromStringNameables(this.Game, countries.Cast<INameString>(),Game.Resources.PersonalDetailsComboBoxFont);
                mCountry.InnerComponent.Items.SetItems(listItems,true);
            }
            var currencies = Game.Model.Connection.Currencies;
            if(currencies != null)
            {
                var listItemCurrencies = ListItemCreator.FromStringNameables(this.Game, currencies.Cast<INameString>(),Game.Resources.CreateAccountComboFontWhite);
                mCurrency.InnerComponent.Items.SetItems(listItemCurrencies,true);
            }


            // While editing, stored customer data is not reapplied, so the user's unsaved input
            // survives a refresh.
            if(mIsEditMode == false)
            {
                var custData = Game.Model.CustomerData;
                if(custData != null)
                {
                    FillFromCustomerData(custData);
                }
            }
        }

        /// <summary>
        /// A language change triggers RefreshData, which rebuilds the lists and, outside edit mode,
        /// the field values.
        /// </summary>
        public void Initialize()
        {
            Game.Model.LangaugeModel.LanguageSelected += e => RefreshData();
        }


        GUIAlignedField mFirstName;
        GUIAlignedField mLastName;
        GUIAlignedCombobox mCurrency;
        GUIAlignedCombobox mCountry;
        GUIAlignedField mEmail;
        GUIAlignedField mPhone;
        GUIPasswordInputLine mPasswordLine;

        /// <summary>
        /// True between ToogleLock(false) and ToogleLock(true). It decides whether RefreshData
        /// overwrites the fields.
        /// </summary>
        bool mIsEditMode;


    }
}
