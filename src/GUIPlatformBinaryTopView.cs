/*
 * The top bar of a binary platform, holding an investment input and an expiry combo. SetOptions
 * stores the option list, finds the option that expires first and rebuilds the combo, keeping the
 * earlier selection by id when it is still offered. Choices made in the combo or through
 * SelectNext and SelectFirst go back to the owning container's SelectOption, and currency edits go
 * to its SetPrice. Each frame Update checks whether the earliest option is within one second of
 * expiry and, if so, asks the container to reload the options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIPlatformBinaryTopView : GUIAbstractPlatformTopView
    {
        private GUICurrencyInput_Policy mCurrency;
        private GUICombobox mExpiry;

        private IEnumerable<AppPlatformBinaryOption> mOptions;

        private AppBinaryGame mGameLogic;
        private GUIContainerPlatformBinary mBinaryContainer;

        private AppPlatformBinaryOption mMinOption;


        public GUIPlatformBinaryTopView(PrivotiaApplicationBase app, GUIContainerPlatformBinary binary)
            : base(app, AppLayoutNames.Unity_Binary_Container_Top, AppLayoutNames.Unity_Binary_Container_Top, app.Resources.SpriteSheetCommon.Unity_Black_bg.Name)
        {
            DefaultMatcher = new GameRelativeDistanceMatcher(app.ResourceManager);
            mBinaryContainer = binary;
            AddChild(mCurrency = new GUICurrencyInput_Policy(AppLayoutNames.Unity_Layout_Currency_Input, AppLayoutNames.Unity_Layout_Currency_Input_Flat, app));
            mCurrency.Alignment = TextAnchor.MiddleCenter;
            mCurrency.Caption.Alignment = TextAnchor.MiddleCenter;
            mCurrency.SetFontInfo(app.Resources.PlatformBinaryTopViewFont);
            mExpiry = GUICombobox.CreateFlat(app, AppLayoutNames.Unity_Combo_Binary);
            mExpiry.InnerItem.Caption.Alignment = TextAnchor.MiddleCenter;
            mExpiry.InnerItem.Caption.WordWrap = true;
            mExpiry.InnerItem.Selected.SetFontInfo(app.Resources.PlatformBinaryTopViewFont);
            mExpiry.InnerItem.DropDownDrawable = app.Resources.SpriteSheetCommon.Unity_Button_Dropdown.Name;
            // The combo starts empty and gets its items through SetOptions.
            mExpiry.Items.SetItems(ListItemCreator.FromStrings(app, new string[] { }), false);
            mExpiry.ItemSelected += OptionSelected;
            mExpiry.InnerItem.Caption.SetResourceText(app.NativeTerms.mobileApps.expiry);
            mCurrency.ValueChanged += CurrencyValueChange;
            mCurrency.Caption.SetResourceText(app.NativeTerms.mobileApps.investment);
            mCurrency.Caption.WordWrap = true;
            AddChild(mExpiry);


        }

        public void MakeLongTerm()
        {
            // For long-term, only the font of the combo's selected item changes.
            mExpiry.InnerItem.Selected.SetFontInfo(Game.Resources.PlatformLongTermTopViewFont);

        }

        private void CurrencyValueChange(object sender, System.EventArgs e)
        {
            mBinaryContainer.SetPrice(mCurrency.Value);
        }

        private void OptionSelected(object sender, GameItemSelectedEventArgs e)
        {
            var binaryOption = (AppPlatformBinaryOption)e.Item.Tag;
            // Combo items whose option has no id are ignored.
            if (binaryOption.id != null)
            {
                mBinaryContainer.SelectOption(0, binaryOption);
            }
        }

        public void SetGameLogic(AppBinaryGame game)
        {
            mGameLogic = game;
            mCurrency.Policy = game.MoneyPolicy;
        }

        private void UpdateCombo()
        {
            // A null list is replaced with an empty array so the combo can still be rebuilt.
            if (mOptions == null)
                mOptions = new AppPlatformBinaryOption[] { };

            GUIComponent previousItem = mExpiry.SelectedItem;

            AppPlatformBinaryOption previousOption = null;

            if (previousItem != null)
                previousOption = (AppPlatformBinaryOption)previousItem.Tag;

            mExpiry.Items.SetItems(ListItemCreator.FromBinaryOptions(Game, mOptions, Game.Config.GetOptionFormat(mGameLogic.GameName), Game.Config.GetSelectedOptionFormat(mGameLogic.GameName)), true);

            // With nothing selected before, the first option is chosen; otherwise the earlier
            // option is searched for by id, and SelectFirst is the fallback when it is no longer
            // listed.
            if (previousOption == null)
            {
                SelectFirst();
                return;
            }

            for (int i = 0; i < mExpiry.Items.Count; i++)
            {
                var item = mExpiry.Items.GetItem(i);
                var option = (AppPlatformBinaryOption)item.Tag;
                if (previousOption.id == option.id)
                {
                    mExpiry.SelectedIndex = i;
                    return;
                }
            }

            SelectFirst();
        }

        protected override void Update()
        {
            base.Update();
            // When the earliest-expiring option is one second from its end, it is dropped and the
            // container reloads the options, which leads back to SetOptions and a new mMinOption.
            if (mMinOption != null)
            {
                //refresh
                if (Game.Model.Time.UtcNow > GameCommon.UnixTimeStampToDateTime(mMinOption.endDateTimestamp.Value) - TimeSpan.FromSeconds(1))
                {
                    mMinOption = null;
                    mBinaryContainer.RefreshOptions(); 

                }
            }
        }

        public void SetMinOption()
        {
            mMinOption = null;

            // Keeps the option with the earliest end, and on a tie keeps the first one found; for
            // example, ends 5, 2 and 2 minutes away select the second option.
            foreach (AppPlatformBinaryOption option in mOptions)
            {
                if (mMinOption != null)
                {
                    if (!(option.endDate.Value < GameCommon.UnixTimeStampToDateTime(mMinOption.endDateTimestamp.Value)))
                        continue;
                }
                mMinOption = option;
            }
        }

        public bool HasNext()
        {
            if (mOptions == null)
                return false;

            var selected = mBinaryContainer.SelectedOption;

            if (selected == null)
                return false;

            // Finds the position of the selected option by id, and options with no id never match.
            // If the selected option is not found, i ends at the list length and the lookup below
            // returns null. For example, with three options and the selection at index 1, index 2
            // exists and the result is true, while a selection at index 2 gives false.
            int i = 0;
            foreach (AppPlatformBinaryOption option in mOptions)
            {
                if (option.id != null && selected.id != null)
                {
                    if (option.id.Value == selected.id.Value)
                        break;
                }
                i++;
            }

            var nextOption = mOptions.ElementAtOrDefault(i + 1);

            if (nextOption != null)
            {
               return true;
            }

            return false;

        }

            /// <summary>
        /// Request next option
        /// </summary>
        public void SelectNext()
        {
            if (mOptions == null)
                return;

            var selected = mBinaryContainer.SelectedOption;

            if (selected == null)
                return;

            // Uses the same search by id as HasNext, and the combo index i+1 is taken to match the
            // option at position i+1.
            int i = 0;
            foreach (AppPlatformBinaryOption option in mOptions)
            {
                if (option.id != null && selected.id != null)
                {
                    if (option.id.Value == selected.id.Value)
                        break;
                }
                i++;
            }

            var nextOption = mOptions.ElementAtOrDefault(i + 1);

            if (nextOption != null)
            {
                try
                {
                    mExpiry.SelectedIndex = i+1;
                    mBinaryContainer.SelectOption(0, nextOption);
                }
                catch (Exception ex)
                {
                    // An error while moving the selection is logged and not rethrown.
                    GameLogger.ErrorLog(ex.ToString());
                }
            }
        }

        public void SelectFirst()
        {
            if (mOptions == null)
            {
                mBinaryContainer.SelectOption(0, null);
                return;
            }

            // An empty list clears the container's selection; otherwise the first option is
            // selected and the combo moves to index 0.
            var option = mOptions.FirstOrDefault();
            if (option == null)
            {
                mBinaryContainer.SelectOption(0, null);
            }
            else
            {
                mBinaryContainer.SelectOption(0, option);
                mExpiry.SelectedIndex = 0;
            }
        }

        public void SetOptions(IEnumerable<AppPlatformBinaryOption> options)
        {
            this.mOptions = options;
            // The earliest expiry is computed before the combo is rebuilt.
            SetMinOption();
            UpdateCombo();
        }
    }
}
