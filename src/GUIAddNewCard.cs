/*
 * A credit-card entry form: it collects card, holder and address details, keeps the approve button
 * enabled only while every required field has content, and sends one add-card request at a time
 * through the account model. The constructor creates each field, adds its validator to
 * mValidators, subscribes InputChanged to its change events, and lays the fields out in two-column
 * rows with AddAligned. When the connection initializes, initialized fills the card-type and
 * country lists, and choosing a country loads its states. addCardDeposite clears old errors,
 * builds the request with CreateRequest and holds it in mAddRequest until addDone receives that
 * same object back. addDone then shows a notification, maps server errors onto fields with
 * FillErrors, or clears the form on success; login and logout, once hooked by Initialize, also
 * clear it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LitJson;

namespace AssemblyCSharp
{
    public class GUIAddNewCard : GUIBackgroundLayoutPanel, IPopupContainer, IScrollListHeight, IMVCItem, IScrollListCollapseable
    {
        private GUILabel mCaption;
        
        private GUIListPanel mFields;

        private GUIPaymentButton mDeposite;

        private GUIImage mCCV;
        private GUIFormInputErrorCombo mCardType;
        private GUICreditCardInput mCardNumber;
        private GUICardExpirationInput mExpiration;
        private GUIFormInputErrorField mFirstName;
        private GUIFormInputErrorField mLastName;
        private GUIFormInputErrorCombo mCountry;
        private GUIFormInputErrorCombo mState;
        private GUIFormInputErrorField mCity;
        private GUIFormInputErrorField mAddress;
        private GUIFormInputErrorField mZipCode;
        private GUIFormInputErrorField mPhone;
        private GUIFormInputErrorField mId;
        private GUIFormInputErrorField mAmount;
        /// <summary>
        /// Filled in constructor order; mId's validator is added only when the personal-ID setting
        /// is on. IsFormValid and ExposeErrors walk this list.
        /// </summary>
        private List<IInputValidator> mValidators;
        private GUILabel mAllFields;

        private GUIPopupController mController;

        /// <summary>
        /// The request currently in flight. While it is non-null further approve clicks are
        /// ignored, and addDone drops any reply that is not this exact object.
        /// </summary>
        private AppAddCreditCardRequestData mAddRequest;

        public GUIAddNewCard(PrivotiaApplicationBase app, string name)
            : base(app, name, AppLayoutNames.Unity_Container_Add_NewCard,
                 app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name, true, true)
        {
            mValidators = new List<IInputValidator>();
            mController = new GUIPopupController(app);
            this.AddChild(mFields = new GUIListPanel(app, AppLayoutNames.Unity_AddNewCard_Details));
            mFields.Proportional = true;


            mCardType = new GUIFormInputErrorCombo(app, string.Empty);
            
            mValidators.Add(mCardType.InputValidator);
            mCardType.Caption.SetResourceText(app.NativeTerms.mobileApps.typeOfCreditCard);
            mCardType.DataInput.InnerItem.Selected.ToogleLabel(false);
            mCardType.DataInput.AutoList = true;
            mCardType.DataInput.ItemSelected += InputChanged;

            //mCardNumber
            mCardNumber = new GUICreditCardInput(app, string.Empty);
            mCardNumber.SetInputValidator(new GUICreditCardInputValidator(app, mCardNumber.CardNumberInput, mCardNumber.CVVInput, mCardNumber.Error));
            mValidators.Add(mCardNumber.InputValidator);
            mCardNumber.ToogleCVVHelp += ToogleCVVHelp;
            mCardNumber.CardNumberInput.TextChanged += InputChanged;
            mCardNumber.CVVInput.TextChanged += InputChanged;


            //mExpiration
            mExpiration = new GUICardExpirationInput(app, string.Empty);
            mExpiration.SetInputValidator(new GUICardExpirationInputValidator(app, mExpiration.Year, mExpiration.Month, mExpiration.Error));
            mValidators.Add(mExpiration.InputValidator);
            mExpiration.Month.ItemSelected += InputChanged;
            mExpiration.Year.ItemSelected += InputChanged;


            mFirstName = new GUIFormInputErrorField(app, string.Empty);
            mFirstName.SetInputValidator(new GUIFieldInputValidator(app, mFirstName.DataInput, mFirstName.Error, AppInputTypes.FirstName));
            mValidators.Add(mFirstName.InputValidator);
            mFirstName.Caption.SetResourceText(app.NativeTerms.mobileApps.firstName);
            mFirstName.DataInput.TextChanged += InputChanged;

            mLastName = new GUIFormInputErrorField(app, string.Empty);
            mLastName.SetInputValidator(new GUIFieldInputValidator(app, mLastName.DataInput, mLastName.Error, AppInputTypes.LastName));
            mValidators.Add(mLastName.InputValidator);
            mLastName.Caption.SetResourceText(app.NativeTerms.mobileApps.lastName);
            mLastName.DataInput.TextChanged += InputChanged;

            mCountry = new GUIFormInputErrorCombo(app, string.Empty);
            mValidators.Add(mCountry.InputValidator);
            mCountry.Caption.SetResourceText(app.NativeTerms.mobileApps.country);
            mCountry.DataInput.InnerItem.Selected.ToogleLabel(false);
            mCountry.DataInput.InnerItem.Selected.SetCaretColor(Color.black);
            mCountry.DataInput.AutoList = true;
            // Subscribed before InputChanged, so the state list is reset before the button state
            // is recomputed.
            mCountry.DataInput.ItemSelected += CountrySelected;
            mCountry.DataInput.ItemSelected += InputChanged;

            mState = new GUIFormInputErrorCombo(app, string.Empty);
            mValidators.Add(mState.InputValidator);
            mState.Caption.SetResourceText(app.NativeTerms.downloadApp.DepositNewCardUnitedStates);
            mState.DataInput.InnerItem.Selected.ToogleLabel(false);
            mState.DataInput.InnerItem.Selected.SetCaretColor(Color.black);
            // mState gets no InputChanged handler, and IsFormFull does not check it, so a missing
            // state never disables the button.
            mState.DataInput.AutoList = true;

            mCity = new GUIFormInputErrorField(app, string.Empty);
            mCity.SetInputValidator(new GUIFieldInputValidator(app, mCity.DataInput, mCity.Error, 15));
            mValidators.Add(mCity.InputValidator);
            mCity.Caption.SetResourceText(app.NativeTerms.mobileApps.city);
            mCity.DataInput.TextChanged += InputChanged;

            mAddress = new GUIFormInputErrorField(app, string.Empty);
            mAddress.SetInputValidator(new GUIFieldInputValidator(app, mAddress.DataInput, mAddress.Error, 16));
            mValidators.Add(mAddress.InputValidator);
            mAddress.Caption.SetResourceText(app.NativeTerms.mobileApps.address);
            mAddress.DataInput.TextChanged += InputChanged;

            mZipCode = new GUIFormInputErrorField(app, string.Empty);
            mZipCode.SetInputValidator(new GUIFieldInputValidator(app, mZipCode.DataInput, mZipCode.Error, 17));
            mValidators.Add(mZipCode.InputValidator);
            mZipCode.DataInput.Numeric = true;
            mZipCode.Caption.SetResourceText(app.NativeTerms.mobileApps.postalCode);
            mZipCode.DataInput.TextChanged += InputChanged;

            mPhone = new GUIFormInputErrorField(app, string.Empty);
            mPhone.SetInputValidator(new GUIFieldInputValidator(app, mPhone.DataInput, mPhone.Error, AppInputTypes.Phone));
            mValidators.Add(mPhone.InputValidator);
            mPhone.Caption.SetResourceText(app.NativeTerms.mobileApps.phoneNumberTitle);
            mPhone.DataInput.TextChanged += InputChanged;

            mId = new GUIFormInputErrorField(app, string.Empty);
            // The same setting is checked again in SetFontInfo, IsFormFull, Clear and FillErrors.
            // With it off, the ID field stays hidden with no validator, and the form never
            // requires or clears it.
            if (app.Config.ShowNewAccountPersonalId)
            {
                mId.SetInputValidator(new GUIFieldInputValidator(app, mId.DataInput, mId.Error, ValidationObject.Id));
                mValidators.Add(mId.InputValidator);
                mId.Caption.SetResourceText(app.NativeTerms.mobileApps.idNumber);
                mId.DataInput.TextChanged += InputChanged;
            }
            else
            {
                mId.Visible = false;
            }
                        
            mAmount = new GUIFormInputErrorField(app, string.Empty);
            mAmount.SetInputValidator(new GUIFieldInputValidator(app, mAmount.DataInput, mAmount.Error, AppInputTypes.DepositNumInput));
            mValidators.Add(mAmount.InputValidator);
            mAmount.Caption.SetResourceText(app.NativeTerms.mobileApps.depositAmount);
            mAmount.DataInput.Numeric = true;
            mAmount.DataInput.TextChanged += InputChanged;

            mAllFields = new GUILabel(app, string.Empty, string.Empty, app.Resources.AddNewCardFont);
            mAllFields.SetResourceText(app.NativeTerms.mobileApps.pleaseFillAllTheFields);

            // Invisible filler that gives the card-type row a second slot like the other rows. It
            // is excluded from tabbing by the false flag in the next call.
            GUIFormInputErrorField fldEmpty = new GUIFormInputErrorField(app, string.Empty);
            fldEmpty.Visible = false;



            // Rows get tab indices 0 and 2 to 6. The card-number and expiration inputs are added
            // directly and get no tab index here.
            this.AddAligned(mCardType, fldEmpty, 0, true, false);
            this.mFields.AddChild(mCardNumber);
            this.mFields.AddChild(mExpiration);
            this.AddAligned(mFirstName, mLastName, 2, true, true);
            this.AddAligned(mCountry, mState, 3, true, true);         
            this.AddAligned(mCity, mAddress, 4, true, true);
            this.AddAligned(mZipCode, mPhone, 5, true, true);
            this.AddAligned(mId, mAmount, 6, true, true);

            this.AddChild(mCCV = new GUIImage(app, AppLayoutNames.Unity_Image_CVV, app.Resources.SpriteSheetCommon.Unity_Image_CVV.Name));
            mCCV.Visible = false;
            this.AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Layout_Caption, string.Empty, app.Resources.DepositeCaptionFont));
            mCaption.Alignment = TextAnchor.MiddleLeft;
            mCaption.SetResourceText(app.NativeTerms.mobileApps.addNewCreditCard);


            
            mDeposite = new GUIPaymentButton(app, string.Empty);
            mDeposite.Payment.HorizontalStretch = true;
            mDeposite.Payment.SetTextResources(app.Resources.AddNewCardSmallButtonFont, TextAnchor.MiddleCenter, app.NativeTerms.mobileApps.approve);
            mDeposite.Payment.OnClick += addCardDeposite;

            this.AddChild(mController);
            
            // Added after all rows so the approve button is the last item in the list.
            mFields.AddChild(mDeposite);

            

            // Only list population is hooked here. Initialize must be called separately for login
            // and logout to clear the form.
            app.Model.Connection.OnInitialized += this.initialized;

            // Runs the same check a field change would, so the button starts disabled while any
            // required field is empty.
            this.InputChanged(this, null);

            //set up tab layout
            this.IsTabEndPoint = true;
            this.mFields.TabIndex = 1;
        }

        public GUIPaymentButton Deposite
        {
            get { return mDeposite; }
        }

        public void SetFontInfo(GameFontInfo captionFont,
                                  GameFontInfo inputFont,
                                  GameFontInfo labelFont,
                                  GameFontInfo errorFont,
                                  GameFontInfo buttonFont)
        {
            mCaption.SetFontInfo(captionFont);
            mCardNumber.CardNumber.SetFontInfo(labelFont);
            mCardNumber.CardNumberInput.SetFontInfo(inputFont);
            mCardNumber.CVV.SetFontInfo(labelFont);
            mCardNumber.CVVInput.SetFontInfo(inputFont);
            mExpiration.SetFontInfo(labelFont, inputFont, errorFont);

            mCardType.SetFontInfo(labelFont, inputFont, errorFont);
            mFirstName.SetFontInfo(labelFont, inputFont, errorFont);
            mLastName.SetFontInfo(labelFont, inputFont, errorFont);
            mCountry.SetFontInfo(labelFont, inputFont, errorFont);
            mState.SetFontInfo(labelFont, inputFont, errorFont);
            mCity.SetFontInfo(labelFont, inputFont, errorFont);
            mAddress.SetFontInfo(labelFont, inputFont, errorFont);
            mZipCode.SetFontInfo(labelFont, inputFont, errorFont);
            mPhone.SetFontInfo(labelFont, inputFont, errorFont);
            if (this.Game.Config.ShowNewAccountPersonalId)
                mId.SetFontInfo(labelFont, inputFont, errorFont);
            mAmount.SetFontInfo(labelFont, inputFont, errorFont);

            mDeposite.Payment.SetFontInfo(buttonFont);
        }

        private void InputChanged(object sender, EventArgs e)
        {
            // Called on every text change or combo selection. It enables the button from field
            // presence alone; validity is not checked here.
            this.mDeposite.Payment.SetEnabled(IsFormFull());
        }

        private bool IsFormFull()
        {
            // A text that is only spaces counts as empty: "  " trims to length 0 and keeps the
            // button disabled. Combos count as filled when their SelectedIndex is not -1. The ID
            // field is required only when the personal-ID setting is on.
            return this.mCardNumber.CardNumberInput.Text.Trim().Length > 0 &&
                  this.mCardNumber.CVVInput.Text.Trim().Length > 0 &&
                  this.mExpiration.Month.SelectedIndex != -1 &&
                  this.mExpiration.Year.SelectedIndex != -1 &&
                  this.mCardType.DataInput.SelectedIndex != -1 &&
                  this.mFirstName.DataInput.Text.Trim().Length > 0 &&
                  this.mLastName.DataInput.Text.Trim().Length > 0 &&
                  this.mCountry.DataInput.SelectedIndex != -1 &&
                  this.mCity.DataInput.Text.Trim().Length > 0 &&
                  this.mAddress.DataInput.Text.Trim().Length > 0 &&
                  this.mZipCode.DataInput.Text.Trim().Length > 0 &&
                  this.mPhone.DataInput.Text.Trim().Length > 0 &&
                  (!this.Game.Config.ShowNewAccountPersonalId || this.mId.DataInput.Text.Trim().Length > 0) &&
                  this.mAmount.DataInput.Text.Trim().Length > 0;     
        }

        #region IScrollListCollapseable implementation
        public float CollapseStart(bool open)
        {
            // Resets the button's loading state whenever the list item collapses or opens.
            // Returning 0 adds no extra collapse offset from this item.
            mDeposite.SetLoading(false);
            return 0;
        }

        public void CollapseEnd(bool open)
        {
           
        }
        #endregion

        private bool IsFormValid()
        {
            // Stops at the first validator that fails, so later validators are not queried.
            foreach (IInputValidator v in mValidators)
            {
                if (!v.IsValid()) return false;
            }

            return true;
           
        }

        private void ExposeErrors()
        {
            foreach (IInputValidator v in mValidators)
            {
                // Every validator is applied, with no early exit, so each field can show its own
                // error at the same time.
                v.Apply();
            }

        }

        #region IScrollListCollapseable implementation
        public object CollapseData { get; set; }
        #endregion

        public void Clear()
        {

            // Combos go back to "no selection" with their drop-downs closed. mState keeps its
            // visibility and item list; only its selection is cleared.
            mCardType.DataInput.SelectedIndex = -1;
            mCardType.DataInput.CloseDropDown();
            mCardNumber.Clear();
            mExpiration.Clear();
            // Each text field leaves error mode before its text is emptied, so no stale error
            // stays next to a blank field.
            mFirstName.EnterNormalMode();
            mFirstName.DataInput.Text = string.Empty;
            mLastName.EnterNormalMode();
            mLastName.DataInput.Text = string.Empty;
            mCountry.DataInput.SelectedIndex = -1;
            mCountry.DataInput.CloseDropDown();
            mState.DataInput.SelectedIndex = -1;
            mState.DataInput.CloseDropDown();
            mCity.EnterNormalMode();
            mCity.DataInput.Text = string.Empty;
            mAddress.EnterNormalMode();
            mAddress.DataInput.Text = string.Empty;
            mZipCode.EnterNormalMode();
            mZipCode.DataInput.Text = string.Empty;
            mPhone.EnterNormalMode();
            mPhone.DataInput.Text = string.Empty;

            if (this.Game.Config.ShowNewAccountPersonalId)
            {
                mId.EnterNormalMode();
                mId.DataInput.Text = string.Empty;
            }

            mAmount.EnterNormalMode();
            mAmount.DataInput.Text = string.Empty;
        }

        /// <summary>
        /// Reads the card type from the selected item's tag, which must be a numeric string: a tag
        /// "3" yields 3. It returns -1 when nothing is selected, the tag is null or the tag does
        /// not parse.
        /// </summary>
        private int GetSelectedCard()
        {

            var item = mCardType.DataInput.SelectedItem;
            if (item == null)
                return -1;

            string tagText = (string)item.Tag;
            if (tagText == null)
                return -1;

            int cardType;

            if (!Int32.TryParse(tagText, out cardType))
                return -1;

            return cardType;

        }

        /// <summary>
        /// Must be called once for the form to reset on session changes. Both a logout and a new
        /// login wipe whatever the previous user typed.
        /// </summary>
        public void Initialize()
        {
            Game.Model.Connection.OnLoggedOut += OnLoggedOut;
            Game.Model.Connection.OnLoggedIn += OnLoggedIn;
        }

        private void OnLoggedOut(object sender, System.EventArgs e)
        {
            Clear();
        }

        private void OnLoggedIn(object sender, PlatformLoggedInEventArgs e)
        {
            Clear();
        }

        /// <summary>
        /// Returns the selected country's numeric id as a string, for example id 12 gives "12". It
        /// returns null when nothing is selected, the tag is not a country object, or the id has no
        /// value.
        /// </summary>
        private string GetCountryCode()
        {

            var item = mCountry.DataInput.SelectedItem;
            if (item == null)
                return null;

            AppPlatformCountryObject country = item.Tag as AppPlatformCountryObject;

            if (country == null)
                return null;

            if (!country.id.HasValue)
                return null;

            return country.id.Value.ToString();

        }

        /// <summary>
        /// Unlike GetCountryCode, this returns an empty string rather than null when the state row
        /// is hidden, has no selection or its tag is not a state item. A country without states
        /// therefore sends "".
        /// </summary>
        private string GetStateCode()
        {

            if (!mState.Visible)
                return string.Empty;

            if (mState.DataInput.SelectedIndex == -1)
                return string.Empty;

            AppPlatformStateItem state = mState.DataInput.SelectedTag as AppPlatformStateItem;

            if (state == null)
                return string.Empty;

            return state.StateId.ToString();

        }

        /// <summary>
        /// Builds the request from raw field text. The ID field is not part of it, and an amount
        /// that does not parse is sent as a null amount.
        /// </summary>
        public AppAddCreditCardRequestData CreateRequest()
        {



            // -1 when no usable card type is selected; it is passed on as is.
            int cardType = GetSelectedCard();

            decimal? depositAmount = null;

            decimal amount;
            // Parsed with the invariant culture and Number style, so "1,250.50" becomes 1250.50
            // whatever the device locale is, and "abc" leaves the amount null.
            if (Decimal.TryParse(mAmount.DataInput.Text, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out amount))
                depositAmount = amount;

            // Text fields are passed untrimmed. The month is the selected index plus one, which
            // gives 0 when no month is chosen.
            return new AppAddCreditCardRequestData(
                                                cardType,
                                                this.mCardNumber.CardNumberInput.Text,
                                                this.mCardNumber.CVVInput.Text,
                                                mExpiration.GetExpirationMonth(),
                                                mExpiration.GetExpirationYear(),
                                                depositAmount,
                                                GetCountryCode(),
                                                GetStateCode(),
                                                this.mFirstName.DataInput.Text,
                                                this.mLastName.DataInput.Text,
                                                this.mAddress.DataInput.Text,
                                                this.mCity.DataInput.Text,
                                                this.mZipCode.DataInput.Text,
                                                this.mPhone.DataInput.Text
                                                
                                                );
        }

        /// <summary>
        /// Wraps two components in a horizontal row and gives the row tabIndex inside mFields.
        /// Within the row the left item gets tab 0 and the right gets tab 1. With a null left item
        /// the right gets 0. An exclusion flag sets that item to -1. right is always dereferenced,
        /// so it must not be null. For example, (mCardType, fldEmpty, 0, true, false) gives card
        /// type 0, filler -1 and row 0.
        /// </summary>
        public void AddAligned(GUIComponent left, GUIComponent right, int tabIndex, bool includeLeftInTabList, bool includeRightInTabList)
        {
            GUIListPanel panel = new GUIListPanel(this.Game, string.Empty);
            panel.Horizontal = true;

            //set the tab indices for this pair of aligned items
            if (left != null)
            {
                left.TabIndex = 0;
                right.TabIndex = 1;
            }
            else
            {
                right.TabIndex = 0;
            }

            //check custom inclusion setting
            if (!includeLeftInTabList && left != null)
                left.TabIndex = -1; //exclude

            if (!includeRightInTabList)
                right.TabIndex = -1; //exclude
            

            //the left component could be null if we wish to skip it
            if (left != null)
                panel.AddChild(left);

            panel.AddChild(right);
            panel.TabIndex = tabIndex;
            this.mFields.AddChild(panel);
           
        }
             

        public void initialized(object sender, EventArgs e)
        {

            // Refreshes the panel before the lists are replaced.
            this.RefreshData();

            AppPlatformSettings settings = Game.Model.Connection.Settings;

            if (settings != null)
            {

                if (settings.creditCards != null)
                {
                    // Only entries of the creditCards object whose value is a JSON string are
                    // kept. Each one becomes an item pairing the entry key with its display name,
                    // and other values are skipped.
                    var list = from item
                                   in settings.creditCards.AsDictionary()
                               where item.Value != null && item.Value.IsString
                               select item;

                    var listNames = from item
                                    in list
                                    select new KeyValuePair<object, string>
                                        (item.Key, (string)item.Value)
                                        ;

                    // A missing settings object or creditCards entry leaves the card-type list
                    // unchanged, but countries below are still loaded.
                    this.mCardType.DataInput.Items.SetItems(ListItemCreator.FromStrings(this.Game, listNames, this.Game.Resources.AddNewCardComboFont), true);
                }
            }


            var countries = Game.Model.Connection.Countries;
            if (countries!= null)
                this.mCountry.DataInput.Items.SetItems(ListItemCreator.FromStringNameables(Game, countries.Cast<INameString>(), Game.Resources.AddNewCardComboFont), true);

        }

        private void ToogleCVVHelp(bool isOn)
        {
            // Visible is set in both branches, so the image is shown while either alpha animation
            // runs. The direction flag passed to the animation follows isOn.
            mCCV.Visible = true;
            if (isOn)
            {
                mCCV.StartAnimation(new GUIAlphaAnimation(new GUIClimaxInterpolator(1), true));
            }
            else
            {
                mCCV.StartAnimation(new GUIAlphaAnimation(new GUIClimaxInterpolator(1), false));
            }
        }


        /// <summary>
        /// Shows the first server message under postKey on the field, and also puts its row partner
        /// in error with no text so both align. With no error, the field returns to normal unless
        /// the partner is already in error. A field paired with itself always clears when its key
        /// is absent, and an empty error set clears every field.
        /// </summary>
        public void FillFieldError<T>(GUIFormInputError<T> field, string postKey, IDictionary<string, JsonData> dic, IErrorInput aligned) where T : GUIComponent
        {
            JsonData arErrorCode;

            if (dic.TryGetValue(postKey, out arErrorCode))
            {
                // Only the first entry of the error array is shown as text.
                field.EnterErrorMode((string)arErrorCode[0]);

                if (aligned != null && !aligned.IsError)
                    aligned.EnterErrorMode(string.Empty);
            }
            else if (aligned == null || aligned == field || !aligned.IsError || dic.Count == 0)
            {
                field.EnterNormalMode();
            }

        }

        public void FillErrors(JsonData errors)
        {
            try
            {
                // addCardDeposite passes a fresh JsonData to reset the fields. Any exception from
                // the conversion or a field is logged, and layout is still requested.
                var dic = errors.AsDictionary();

                // The pairs mirror the layout rows, so the second field of a row stays visually
                // aligned with the first. Example: a "Country" error puts mCountry in error and
                // mState in blank error. Then "State" is absent, but mCountry is in error, so
                // mState is not returned to normal.
                this.FillFieldError(this.mCountry, "Country", dic, mState);
                this.FillFieldError(this.mState, "State", dic, mCountry);

                // Amount and ID are paired with themselves, so each clears on its own whenever its
                // key is absent.
                this.FillFieldError(this.mAmount, "amount", dic, mAmount);

                this.FillFieldError(this.mCity, "City", dic, mAddress);
                this.FillFieldError(this.mZipCode, "postCode", dic, mPhone);
                this.FillFieldError(this.mAddress, "Address", dic, mCity);
                this.FillFieldError(this.mPhone, "Phone", dic, mZipCode);

                if (this.Game.Config.ShowNewAccountPersonalId)
                    this.FillFieldError(this.mId, "id", dic, mId);

                this.FillFieldError(this.mFirstName, "FirstName", dic, mLastName);
                this.FillFieldError(this.mLastName, "LastName", dic, mFirstName);
                // Card type has no partner, so it clears whenever "cardType" is missing.
                this.FillFieldError(this.mCardType, "cardType", dic, null);

                // Card number and expiration look up their own keys in the same dictionary.
                this.mCardNumber.FillError(dic);
                this.mExpiration.FillError(dic);
            }
            catch (Exception ex)
            {
                GameLogger.ErrorLog(ex.Message + " " + ex.StackTrace);
            }
           
            this.RequestLayout();

        }

        private void CountrySelected(object sender, GameItemSelectedEventArgs e)
        {

            // Runs on every country selection. The state row is hidden and deselected first, so a
            // country without a state list never keeps the previous country's choice.
            string countryCode = GetCountryCode();

            this.mState.DataInput.SelectedIndex = -1;
            this.mState.Visible = false;


            if (countryCode != null)
            {
                // The state row reappears with fresh items only when the connection returns a
                // non-null state list for this code.
                var states = Game.Model.Connection.GetStates(countryCode);

                if (states != null)
                {
                    this.mState.Visible = true;
                    this.mState.DataInput.Items.SetItems(ListItemCreator.FromStringNameables(Game, states.Cast<INameString>(), Game.Resources.AddNewCardComboFont), true);
                }
            }

        }
       
        protected override IPopupContainer FindPopupContainer(out GUIWindow window)
        {
            return base.FindPopupContainer(out window);
        }

        public GUIPopupController Controller
        {
            get
            {
                // Returns the main screen's controller, not the mController added to this panel.
                return ((PrivotiaApplication)Game).MainScreen.Controller;
            }
        }


        private void addCardDeposite()
        {
            // A second click while a request is pending does nothing.
            if (mAddRequest != null)
            {
                return;
            }

            // Clears all previous field errors before the new attempt.
            FillErrors(new JsonData());
            // Stored before the call so addDone can tell this reply apart from a stale one.
            mAddRequest = CreateRequest();
            mDeposite.SetLoading(true); 


            Game.Model.MyAccountModel.AddCreditRequest(mAddRequest, this.addDone);
        }

        private void addDone(AppAddCreditCardRequestData request)
        {
          
            {

                // Replies for an older request are ignored and leave the loading state untouched.
                if (request != mAddRequest)
                    return;

                mAddRequest = null;

                mDeposite.SetLoading(false);


                if (request.HasError)
                {
                    // When the error payload's text equals the message, only the message is shown
                    // as a notification and no field errors are filled.
                    if (request.Errors.ToString() == request.Message)
                    {
                        Game.Model.ShowNotification("error", request.Message);
                        return;
                    }
                    
                }


                if (request.Errors != null)
                {
                    // An empty error collection gives no field to mark, so the message is shown as
                    // a notification instead.
                    if (request.Errors.Count == 0)
                    {
                        Game.Model.ShowNotification("error", request.Message);
                    }
                    else
                    {
                        FillErrors(request.Errors);
                        RequestLayout();
                    }
                }

                
                if (!request.HasError)
                {
                    // On success the form is wiped before the confirmation is shown.
                    Clear();
                    Game.Model.ShowNotification("ok", request.Message);
                }

                
            }


        }

        #region IScrollListHeight implementation
        public float GetHeight(float width)
        {
            // Passes the requested width and the panel's default size to GameCommon to get the row
            // height.
            return GameCommon.GetHeightProportionalStrech(width, new Rect(0,0,DefaultSizeX,DefaultSizeY));
        }
        #endregion

    }

}
