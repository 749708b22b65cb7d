/*
 * Builds and runs an account-creation form. Initialize subscribes to connection events, and the
 * form is built only when the connection reports it is initialized: Initilize creates the widgets,
 * loads the country and currency lists into the combos and their validators, then resets every
 * field. CreateForm registers each field's validator in mValidators. SubmitClick uses that list to
 * show errors and block sending, then gathers the field text and forced config values into
 * mRequest and hands it to the user model. CreateDone ignores any reply that is not for the latest
 * mRequest, and on failure FillErrors maps server error keys onto the matching fields. Config
 * flags decide which optional widgets exist, so each access to them is guarded by the same flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

namespace AssemblyCSharp
{
    public class GUICreateAccountDialog : GUILayoutPanel, IMVCItem
    {
        /// <summary>
        /// Raised from subCaptionClick when the sub caption link is clicked; nothing happens if
        /// there are no subscribers.
        /// </summary>
        public event Action Login;

        GUILabel mCaption;
        GUIButton mSubCaption;

        GUIListPanel mForm;

        GUILabel mRequired;
        GUICheckField mFirstName;
        GUICheckField mLastName;
        GUICheckField mEmail;
        GUICheckField mPassword;
        GUICheckField mPasswordRepeat;
        GUICheckField mPersonalId;
        GUICheckCombo mCountry;
        GUICheckCombo mCurrency;

        /// <summary>
        /// Created only when ShowNewAccountGender is set and null otherwise, so each use checks
        /// that flag first.
        /// </summary>
        GUIGenderSelectLayout mGeneder;

        /// <summary>
        /// Created only when ShowNewAccountBirthday is set; ClearErrors, SubmitClick, FillErrors
        /// and ClearAll all check that flag before touching it.
        /// </summary>
        GUIBirthdayField mBirthDay;

        GUICaptchaContainer mCaptcha;
        GUIPhoneLayout mPhone;

        GUISubmitLayout mSubmit;
        GUIAcceptTermsLayout mTerms;
        GUIAcceptTermsLayout mParenersTerms;

        /// <summary>
        /// The request most recently sent by SubmitClick; CreateDone compares replies against it by
        /// reference, so a reply to an earlier submit is dropped.
        /// </summary>
        AppCreateAccountRequestData mRequest;
        GUILoadingAnimation mAnimation;

        /// <summary>
        /// Filled by CreateForm in form order, with one entry per created validated widget;
        /// ExposeErrors applies all of them and IsFormValid checks them in the same order.
        /// </summary>
        List<IInputValidator> mValidators;

        public GUICreateAccountDialog(PrivotiaApplicationBase app, string name) :
        base(app, name, AppLayoutNames.Unity_Open_Account_Popup)
        {
        }

        /// <summary>
        /// Puts two components side by side in a dual-field row, assigns them the left and right
        /// slot layout names and tab indexes 0 and 1 inside the row, and appends the row to mForm.
        /// mForm must already exist. The row is returned so the caller can give the whole row its
        /// place in the form's tab order.
        /// </summary>
        public GUILayoutPanel AddAligned(GUIComponent left, GUIComponent right)
        {
            GUILayoutPanel row = new GUILayoutPanel(Game, AppLayoutNames.Unity_Field_Dual_popup_Layout);
            left.TabIndex = 0;
            right.TabIndex = 1;
            left.SetUniqeName(AppLayoutNames.Unity_Field_Dual_popup);
            right.SetUniqeName(AppLayoutNames.Unity_Field_Dual_popup2);
            row.AddChild(left);
            row.AddChild(right);
            mForm.AddChild(row);
            return row;
        }

        /// <summary>
        /// Must run once before Start, ClearAll or SubmitClick, because they use the widgets
        /// created here. The order in which children are added to mForm sets the visual order. Tab
        /// order is assigned separately at the end.
        /// </summary>
        public void CreateForm()
        {
            mValidators = new List<IInputValidator>();
            AddChild(mCaption = new GUILabel(Game, AppLayoutNames.Unity_Label_Caption, string.Empty, Game.Resources.CreateAccountDialogCaptionFont));
            mCaption.Alignment = TextAnchor.LowerLeft;
            mCaption.SetResourceText(Game.NativeTerms.mobileApps.openAccount);

            // The sub caption is a button drawn as underlined text, and its click handler raises
            // Login.
            AddChild(mSubCaption = new GUIButton(Game, AppLayoutNames.Unily_Label_SubCaption, null));
            mSubCaption.SetTextResources(Game.Resources.CreateAccountDialogSubCaptionFont, TextAnchor.LowerLeft, Game.NativeTerms.downloadApp.openAccountAllreadyHaveAnAccountQuestion);
            mSubCaption.MakeUnderlined();


            mForm = new GUIListPanel(Game, AppLayoutNames.Unity_List_Fields);
            mForm.Proportional = true;
            // The first and last name fields are built without being added to mForm, so that
            // AddAligned can put them on one row.
            mFirstName = new GUICheckField(Game, string.Empty, AppLayoutNames.Unity_Field_Dual_popup);
            mFirstName.SetInputValidator(new GUIFieldInputValidator(Game, mFirstName.Field, mFirstName.Error, ValidationObject.FirstName));
            mValidators.Add(mFirstName.InputValidator);

            mFirstName.Field.EmptyText = Game.NativeTerms.mobileApps.firstName;
            mFirstName.Field.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mFirstName.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);

            mLastName = new GUICheckField(Game, string.Empty, AppLayoutNames.Unity_Field_Dual_popup);
            mLastName.SetInputValidator(new GUIFieldInputValidator(Game, mLastName.Field, mLastName.Error, ValidationObject.LastName));
            mValidators.Add(mLastName.InputValidator);

            mLastName.Field.EmptyText = Game.NativeTerms.mobileApps.lastName;
            mLastName.Field.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mLastName.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);


            // The row is kept so it can take a single tab index later.
            GUILayoutPanel nameRow = AddAligned(mFirstName, mLastName);

            mForm.AddChild(mEmail = new GUICheckField(Game, string.Empty));
            mEmail.SetInputValidator(new GUIFieldInputValidator(Game, mEmail.Field, mEmail.Error, ValidationObject.Email));
            mValidators.Add(mEmail.InputValidator);

            mEmail.Field.EmptyText = Game.NativeTerms.mobileApps.email;
            mEmail.Field.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mEmail.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);


            if (Game.Model.Config.ShowNewAccountBirthday)
            {
                mForm.AddChild(mBirthDay = new GUIBirthdayField(Game, AppLayoutNames.Unity_Field_Birthday));
                mBirthDay.SetInputValidator(new GUIBirthdayInputValidator(Game, mBirthDay.Day, mBirthDay.Month, mBirthDay.Year, mBirthDay.Error, ValidationObject.DateOfBirth));
                mValidators.Add(mBirthDay.InputValidator);

                mBirthDay.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont, Game.Resources.CreateAccountDialogTextFieldErrorFont);
            }

            if (Game.Model.Config.ShowNewAccountPersonalId)
            {
                mForm.AddChild(mPersonalId = new GUICheckField(Game, string.Empty));
                mPersonalId.SetInputValidator(new GUIFieldInputValidator(Game, mPersonalId.Field, mPersonalId.Error, ValidationObject.Id));
                mValidators.Add(mPersonalId.InputValidator);

                mPersonalId.Field.EmptyText = Game.NativeTerms.mobileApps.idNumber;
                mPersonalId.Field.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
                mPersonalId.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);
            }

            mForm.AddChild(mPassword = GUICheckField.CreateCheckPassword(Game, string.Empty));
            mPassword.SetInputValidator(new GUIFieldInputValidator(Game, mPassword.Field, mPassword.Error, ValidationObject.Password));
            mValidators.Add(mPassword.InputValidator);

            mPassword.Field.EmptyText = Game.NativeTerms.mobileApps.password;
            mPassword.Field.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mPassword.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);
            mPassword.Field.SetCaretColor(Color.white);
            // Each edit of the password makes its text the only valid value for the repeat field
            // and reapplies that check, so the repeat field's error follows what is typed in the
            // first field.
            mPassword.Field.TextChanged += PasswordChanged;

            mForm.AddChild(mPasswordRepeat = GUICheckField.CreateCheckPassword(Game, string.Empty));
            mPasswordRepeat.SetInputValidator(new GUIFieldInputValidator(Game, mPasswordRepeat.Field, mPasswordRepeat.Error, ValidationObject.RepeatPassword));
            mValidators.Add(mPasswordRepeat.InputValidator);

            mPasswordRepeat.Field.EmptyText = Game.NativeTerms.mobileApps.repeatPasswordMessage;
            mPasswordRepeat.Field.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mPasswordRepeat.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);
            mPasswordRepeat.Field.SetCaretColor(Color.white);


            // The combos use the validator they already carry. Their lists of valid values stay
            // empty until Initilize sets them from the connection's country and currency data.
            mCountry = new GUICheckCombo(Game, string.Empty);
            mValidators.Add(mCountry.InputValidator);

            mCountry.Field.InnerItem.Selected.EmptyText = Game.NativeTerms.mobileApps.country;
            mCountry.Field.InnerItem.Selected.ToogleLabel(false);
            mCountry.Field.AutoList = true;
            mCountry.Field.InnerItem.Selected.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mCountry.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);

            mCurrency = new GUICheckCombo(Game, string.Empty);
            mValidators.Add(mCurrency.InputValidator);

            mCurrency.Field.InnerItem.Selected.EmptyText = Game.NativeTerms.mobileApps.currency;
            mCurrency.Field.InnerItem.Selected.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);
            mCurrency.Error.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldErrorFont);
            mCurrency.Field.InnerItem.Selected.ToogleLabel(false);


            GUILayoutPanel countryRow = AddAligned(mCountry, mCurrency);


            // The phone layout also uses its own built-in validator, covering country prefix, area
            // prefix and number.
            mForm.AddChild(mPhone = new GUIPhoneLayout(Game, string.Empty));
            mValidators.Add(mPhone.InputValidator);

            mPhone.Number.EmptyText = Game.NativeTerms.mobileApps.phoneNumberPlaceholder;
            mPhone.CountryPrefix.EmptyText = Game.NativeTerms.mobileApps.phonePrefixPlaceholder;
            mPhone.Prefix.EmptyText = Game.NativeTerms.mobileApps.phoneAreaPlaceholder;
            mPhone.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont, Game.Resources.CreateAccountDialogTextFieldErrorFont);


            // Gender has no validator, so it never blocks a submit, and an unselected gender is
            // sent as null.
            if (Game.Model.Config.ShowNewAccountGender)
            {
                mForm.AddChild(mGeneder = new GUIGenderSelectLayout(Game));
            }


            // The terms checkbox is not in mValidators. SubmitClick checks it separately before
            // any field validation.
            if (Game.Model.Config.ShowAcceptTerms)
            {
                mForm.AddChild(mTerms = new GUIAcceptTermsLayout(Game, string.Empty));
                mTerms.SetFontInfo(Game.Resources.CreateAccountDialogAcceptTermsFont, Game.Resources.CreateAccountDialogTextFieldErrorFont);
            }

            mForm.AddChild(mCaptcha = new GUICaptchaContainer(Game, string.Empty));
            mCaptcha.SetInputValidator(new GUIFieldInputValidator(Game, mCaptcha.CaptchaInput, mCaptcha.Error, ValidationObject.Captcha));
            mValidators.Add(mCaptcha.InputValidator);

            mCaptcha.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont, Game.Resources.CreateAccountDialogTextFieldErrorFont);


            AddChild(mForm);
            mForm.AddChild(mSubmit = new GUISubmitLayout(Game, string.Empty));
            mSubmit.Submit.SetFontInfo(Game.Resources.CreateAccountDialogTextFieldFont);

            // Handlers are attached only after every widget they touch has been created.
            mCountry.Field.ItemSelected += CountrySelected;
            mSubmit.Submit.OnClick += SubmitClick;
            mSubCaption.OnClick += subCaptionClick;



            // Indexes count up only for widgets that exist. With birthday, personal id and gender
            // hidden, the order is nameRow 0, email 1, password 2, repeat 3, countryRow 4, phone
            // 5, captcha 6, submit 7. The terms layout gets no index.
            int index = 0;
            nameRow.TabIndex = index++;
            mEmail.TabIndex = index++;
            if (Game.Model.Config.ShowNewAccountBirthday)
            {
                mBirthDay.TabIndex = index++;
            }
            if (Game.Model.Config.ShowNewAccountPersonalId)
            {
                mPersonalId.TabIndex = index++;
            }
            mPassword.TabIndex = index++;
            mPasswordRepeat.TabIndex = index++;
            countryRow.TabIndex = index++;
            mPhone.TabIndex = index++;
            if (Game.Model.Config.ShowNewAccountGender)
            {
                mGeneder.TabIndex = index++;
            }
            mCaptcha.TabIndex = index++;
            mSubmit.TabIndex = index++;



            IsTabEndPoint = true;
            mDefaultEnter = mSubmit.Submit;

        }

        private void PasswordChanged(object sender, EventArgs e)
        {
            // The list holds only the current password text, so the repeat field passes only when
            // its text matches it.
            mPasswordRepeat.InputValidator.SetValids(new List<INameString>() { new ValidationSingleName(mPassword.Field.Text) });
            mPasswordRepeat.InputValidator.Apply();
        }

        /// <summary>
        /// Called by SubmitClick just before the request is sent, so earlier messages are removed
        /// while the request is pending. Personal id and captcha errors are not touched here; the
        /// captcha error is reset by FillErrors and ClearAll.
        /// </summary>
        private void ClearErrors()
        {
            mFirstName.ClearError();
            mLastName.ClearError();
            mEmail.ClearError();
            mPassword.ClearError();
            mPasswordRepeat.ClearError();
            mCountry.ClearError();
            mCurrency.ClearError();
            mPhone.ClearError();
            if (Game.Model.Config.ShowNewAccountBirthday)
            {
                mBirthDay.ClearError();
            }


            if (Game.Model.Config.ShowAcceptTerms)
            {
                mTerms.Clear();
            }
        }

        /// <summary>
        /// Stops at the first failing validator; an empty list counts as valid.
        /// </summary>
        private bool IsFormValid()
        {
            foreach (IInputValidator iValidator in mValidators)
            {
                if (!iValidator.IsValid())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies every validator without stopping early, so all field errors show at once rather
        /// than only the first.
        /// </summary>
        private void ExposeErrors()
        {
            foreach (IInputValidator iValidator in mValidators)
            {
                iValidator.Apply();
            }
        }

        private void subCaptionClick()
        {
            if (Login != null)
            {
                Login();
            }
        }
        /// <summary>
        /// The terms check comes first and returns before ExposeErrors, so field errors stay hidden
        /// until the terms are accepted. The personal id text is sent without any age or format
        /// handling here.
        /// </summary>
        public void SubmitClick()
        {
            if (Game.Model.Config.ShowAcceptTerms && !mTerms.AccpetTermsCheckBox.IsToggled)
            {
                Game.Model.ShowNotification("error", Game.NativeTerms.downloadApp.AcceptTermsError);
                return;
            }

            ExposeErrors();
            if (!IsFormValid())
            {
                return;
            }
            // A null connection language falls back to "en".
            string language = Game.Model.Connection.CurrentLanguage;
            if (language == null)
            {
                language = "en";
            }

            // A forced country code of zero or above wins over the combo; for example 42 is sent
            // as "42". Otherwise the selected combo item's id is used, or an empty string if there
            // is no selection or no id.
            int countryCode = Game.Model.Config.ForcedCountryCode;
            string countryStr = string.Empty;

            string currency;

            string personalId = null;
            string gender = null;
            if (Game.Model.Config.ShowNewAccountPersonalId)
            {
                personalId = mPersonalId.Field.Text;
            }
            if (Game.Model.Config.ShowNewAccountGender)
            {
                // A status of 0 sends "male" and 1 sends "female"; any other status leaves gender
                // null.
                int gendarStatus = mGeneder.GetStatusForSubmit();
                if (gendarStatus == 0)
                {
                    gender = "male";
                }
                else if (gendarStatus == 1)
                {
                    gender = "female";
                }
            }

            if (countryCode >= 0)
            {
                countryStr = countryCode.ToString();
            }
            else
            {
                AppPlatformCountryObject country = mCountry.Field.SelectedTag as AppPlatformCountryObject;
                if (country != null)
                {
                    if (country.id.HasValue)
                    {
                        countryStr = country.id.Value.ToString();
                    }
                }
            }

            // A non-null ForceCurrency is sent as is. Otherwise the selected item's Key is sent,
            // or an empty string.
            currency = Game.Model.Config.ForceCurrency;
            if (currency == null)
            {
                currency = string.Empty;
                AppPlatformCurrencyObject currencyObject = mCurrency.Field.SelectedTag as AppPlatformCurrencyObject;
                if (currencyObject != null)
                {
                    if (currencyObject.Key != null)
                    {
                        currency = currencyObject.Key;
                    }
                }
            }


            string day = null;

            string month = null;

            string year = null;


            if (Game.Model.Config.ShowNewAccountBirthday)
            {
                DateTime? bithday = mBirthDay.GetBirthDay();
                if (bithday.HasValue)
                {
                    day = bithday.Value.Day.ToString();
                    month = bithday.Value.Month.ToString();
                    year = bithday.Value.Year.ToString();
                    // Age is measured as elapsed time on the connection clock against 365 × 18 =
                    // 6570 days, not by calendar birthday. A missing date shows the same age-limit
                    // message, and both cases return before sending.
                    if ((Game.Model.Connection.Time.Now - bithday.Value).TotalDays < (365.0 * 18))
                    {
                        mBirthDay.SetError(Game.NativeTerms.downloadApp.birthdayAgeLimit);
                        return;
                    }
                }
                else
                {
                    mBirthDay.SetError(Game.NativeTerms.downloadApp.birthdayAgeLimit);
                    return;
                }
            }

            mRequest = new AppCreateAccountRequestData(
                mFirstName.Field.Text,
                mLastName.Field.Text,
                personalId,
                mEmail.Field.Text,
                mPassword.Field.Text,
                mPasswordRepeat.Field.Text,
                mCaptcha.CaptchaInput.Text,
                mPhone.CountryPrefix.Text,
                mPhone.Prefix.Text,
                mPhone.Number.Text,
                countryStr, currency, string.Empty, string.Empty, true, language, day, month, year, gender, Game.Model.Config.ForcedExtraFields);
            // Loading is switched on and old errors are cleared before the call; CreateDone
            // switches loading off again.
            mSubmit.ToogleLoading(true);
            ClearErrors();
            Game.Model.UserModel.CreateAccount(mRequest, CreateDone);
        }

        /// <summary>
        /// Returns the first element of the error value as a string. Null gives an empty string. If
        /// the indexing or the string cast throws, for example because the value is not an array or
        /// its first item is not text, the exception is logged and an empty string is returned.
        /// </summary>
        private string StringFromJsonData(JsonData data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            try
            {
                return (string)data[0];
            }
            catch (Exception e)
            {
                GameLogger.ErrorLog(e.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the reply for the current mRequest is handled. On success the whole form is reset.
        /// </summary>
        private void CreateDone(AppCreateAccountRequestData request)
        {
            if (request != mRequest)
            {
                return;
            }
            mSubmit.ToogleLoading(false);
            if (!request.HasError)
            {
                ClearAll();
                return;
            }
            else
            {
                // A general message is shown as a notification only when there are no field
                // errors; when field errors exist, those are shown on the fields instead.
                if (request.Message != null)
                {
                    if (request.Message.Length > 0)
                    {
                        if (request.Errors == null || request.Errors.Count == 0)
                        {
                            Game.Model.ShowNotification("error", request.Message);
                        }
                    }
                }
            }
            if (request.Errors != null)
            {
                if (request.Errors.Count > 0)
                {
                    FillErrors(request.Errors);
                }
            }
            return;
        }

        /// <summary>
        /// Shows the server message for postKey on the widget, or clears the widget's error when
        /// the key is absent, so a field fixed since the last attempt loses its old message.
        /// </summary>
        private void DoError<T>(GUICheckWidget<T> widget, string postKey, IDictionary<string, JsonData> dic) where T : GUIComponent
        {
            JsonData data;
            if (dic.TryGetValue(postKey, out data))
            {
                widget.Error.SetResourceText(StringFromJsonData(data));
            }
            else
            {
                widget.ClearError();
            }
        }

        /// <summary>
        /// Only an object-shaped error value is mapped. Keys are matched exactly as written, so the
        /// mixed casing ("FirstName" but "password") must match what the server sends. Personal id
        /// and gender errors are not mapped. The birthday error is only set here, never cleared.
        /// </summary>
        private void FillErrors(JsonData errors)
        {
            if (errors == null)
            {
                return;
            }
            if (!errors.IsObject)
            {
                return;
            }
            IDictionary<string, JsonData> dic = errors.AsDictionary();
            DoError(mFirstName, "FirstName", dic);
            DoError(mLastName, "LastName", dic);
            DoError(mPassword, "password", dic);
            DoError(mPasswordRepeat, "repeatPassword", dic);
            DoError(mEmail, "email", dic);
            DoError(mCountry, "Country", dic);
            DoError(mCurrency, "currency", dic);
            JsonData value;

            if (dic.TryGetValue("captcha", out value))
            {
                mCaptcha.SetError(StringFromJsonData(value));
            }
            else
            {
                mCaptcha.ClearError();
            }
            if (dic.TryGetValue("Phone", out value))
            {

                mPhone.SetError(StringFromJsonData(value));
            }
            else
            {
                mPhone.ClearError();
            }
            if (Game.Model.Config.ShowNewAccountBirthday && dic.TryGetValue("birthday", out value))
            {

                mBirthDay.SetError(StringFromJsonData(value));
            }
        }

        /// <summary>
        /// Prepares the form for showing: it fetches a new captcha, stops loading, empties both
        /// password fields and unchecks the terms. The other fields keep their text.
        /// </summary>
        public void Start()
        {
            mCaptcha.RetriveCaptcha();
            mSubmit.ToogleLoading(false);
            mPassword.Field.Text = string.Empty;
            mPasswordRepeat.Field.Text = string.Empty;
            if (Game.Model.Config.ShowAcceptTerms)
            {
                mTerms.AccpetTermsCheckBox.Toogle(false);
            }
        }

        /// <summary>
        /// Scans the combo items for a country whose id equals countryCode; a null id never
        /// matches. On a match it selects that item and fills the phone country prefix through
        /// int.TryParse, so "+44" becomes "44" and an unparsable prefix becomes "0". With no match,
        /// the selection is cleared to -1.
        /// </summary>
        private void SelectCountry(int countryCode)
        {
            int count = mCountry.Field.Items.Count;
            for (int i = 0; i < count; i++)
            {
                GUIComponent component = mCountry.Field.Items.GetItem(i);
                if (component != null)
                {
                    AppPlatformCountryObject countryObject = component.Tag as AppPlatformCountryObject;
                    if (countryObject != null)
                    {
                        if (countryObject.id == countryCode)
                        {
                            mCountry.Field.SelectedIndex = i;
                            int phonePrefix;
                            if (int.TryParse(countryObject.prefix, out phonePrefix))
                            {
                                mPhone.CountryPrefix.Text = phonePrefix.ToString();
                            }
                            else
                            {
                                mPhone.CountryPrefix.Text = "0";
                            }
                            return;
                        }
                    }
                }

            }
            mCountry.Field.SelectedIndex = -1;
        }

        /// <summary>
        /// Resets every field to its empty or forced state and fetches a new captcha. Called after
        /// a successful create, on each login, and at the end of Initilize.
        /// </summary>
        public void ClearAll()
        {
            mCaptcha.RetriveCaptcha();
            mFirstName.Field.Text = string.Empty;
            mLastName.Field.Text = string.Empty;
            mEmail.Field.Text = string.Empty;
            mPassword.Field.Text = string.Empty;
            mPasswordRepeat.Field.Text = string.Empty;
            mCountry.Field.SelectedIndex = -1;
            mCountry.Field.InnerItem.Selected.Text = string.Empty;
            // A forced country is selected and the combo is disabled. Otherwise the combo is
            // re-enabled for free choice.
            int countryCode = Game.Model.Config.ForcedCountryCode;
            if (countryCode >= 0)
            {
                SelectCountry(countryCode);
                mCountry.Field.InnerItem.Enabled = false;
                mCountry.Field.InnerItem.Selected.ToogleLabel(true);
            }
            else
            {
                mCountry.Field.InnerItem.Enabled = true;
                mCountry.Field.InnerItem.Selected.ToogleLabel(false);
            }

            mCurrency.Field.SelectedIndex = -1;
            mCurrency.Field.InnerItem.Selected.Text = string.Empty;
            // A forced currency is only written as the combo's text, with no selected index. This
            // is why SubmitClick reads ForceCurrency directly rather than the combo.
            string currency = Game.Model.Config.ForceCurrency;
            if (currency != null)
            {
                mCurrency.Field.InnerItem.Enabled = false;
                mCurrency.Field.InnerItem.Selected.Text = currency;
                mCurrency.Field.InnerItem.Selected.ToogleLabel(true);
            }
            else
            {
                mCurrency.Field.InnerItem.Enabled = true;
                mCurrency.Field.InnerItem.Selected.ToogleLabel(false);
            }

            if (Game.Model.Config.ShowAcceptTerms)
            {
                mTerms.AccpetTermsCheckBox.Toogle(false);
            }

            mPhone.Clear();
            if (Game.Model.Config.ShowNewAccountBirthday)
            {
                mBirthDay.Clear();
            }

            mCaptcha.ClearError();
        }

        /// <summary>
        /// Fills the phone country prefix when the user picks a country, parsing it the same way
        /// SelectCountry does; items without a country tag are ignored.
        /// </summary>
        private void CountrySelected(object sender, GameItemSelectedEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }
            AppPlatformCountryObject countryObject = e.Item.Tag as AppPlatformCountryObject;
            if (countryObject != null)
            {
                int phonePrefix;
                if (int.TryParse(countryObject.prefix, out phonePrefix))
                {
                    mPhone.CountryPrefix.Text = phonePrefix.ToString();
                }
                else
                {
                    mPhone.CountryPrefix.Text = "0";
                }
            }

        }

        /// <summary>
        /// The form is not built here but when the connection raises OnInitialized. Each later
        /// login resets the form through ClearAll.
        /// </summary>
        public void Initialize()
        {
            Game.Model.Connection.OnInitialized += Initilize;
            Game.Model.Connection.OnLoggedIn += (object sender, PlatformLoggedInEventArgs e) =>
            {
                ClearAll();
            };
        }
        /// <summary>
        /// The order matters: CreateForm must create the combos before their lists are filled, and
        /// ClearAll runs last so that SelectCountry can find a forced country among the loaded
        /// items.
        /// </summary>
        private void Initilize(object sender, EventArgs e)
        {
            RefreshData();
            CreateForm();
            IEnumerable<AppPlatformCountryObject> cuntries = Game.Model.Connection.Countries;
            if (cuntries != null)
            {
                List<GUIComponent> nameables = ListItemCreator.FromStringNameables(Game, cuntries.Cast<INameString>(), Game.Resources.CreateAccountComboFontWhite);
                mCountry.Field.Items.SetItems(nameables, true);
                // The validator accepts only the same countries that fill the list, so a combo
                // left empty or set to text outside the list fails validation.
                mCountry.InputValidator.SetValids(cuntries.Cast<INameString>());
            }
            IEnumerable<AppPlatformCurrencyObject> currencies = Game.Model.Connection.Currencies;
            if (currencies != null)
            {
                List<GUIComponent> nameables = ListItemCreator.FromStringNameables(Game, currencies.Cast<INameString>(), Game.Resources.CreateAccountComboFontWhite);
                mCurrency.Field.Items.SetItems(nameables, true);
                mCurrency.InputValidator.SetValids(currencies.Cast<INameString>());
            }
            ClearAll();

        }



    }

}
