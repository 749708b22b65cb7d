/*
 * Rollover confirmation panel with a caption, a two-cell grid for investment and payout, and a
 * combobox of available binary options, plus alternate message and processing views.
 * FillFromRolloverData looks up the game logic for the position and queries it through IRollover
 * for amounts and options. It then fills the grid and combo and switches to the data view. The
 * combo items use the font from the most recent SetFontInfo call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssemblyCSharp
{
    public class GUIGridComboLayout : GUIBackgroundLayoutPanel
    {

        private GUILabel mCaption;
        private GUIHorizontalGrid mInfo;
        private GameLogicBase mCurrentGame;
        private GUILabel mMessage;
        private GUILoadingAnimation mLoadingAnimation;
        private GameFontInfo mComboFont;

        public GUIGridComboLayout(PrivotiaApplicationBase app, String name)
            : base(app, name, AppLayoutNames.Unity_Layout_Rollover, null)
        {
            DefaultMatcher = new GameProportionalStrechLayoutMatcher();           
            AddChild(mCaption = new GUILabel(app, AppLayoutNames.Unity_Label_Message, string.Empty, app.Resources.GridComboLayoutCaptionFont));
            AddChild(mInfo = new GUIHorizontalGrid(app, AppLayoutNames.Unity_Grid_Data, false));
            AddChild(Combo = new GUICombobox(app, AppLayoutNames.Unity_Combo_Options, AppLayoutNames.Unity_Layout_Dropdown_Rollover));
            Combo.InnerItem.DropDownDrawable = app.Resources.SpriteSheetCommon.Unity_Button_Dropdown.Name;
            Combo.InnerItem.RemoveCaption(AppLayoutNames.Unity_Layout_Combo_NoCaption);
            AddChild(mMessage = new GUILabel(app, AppLayoutNames.Unity_Label_Message, string.Empty, app.Resources.GridComboLayoutFont));
            mMessage.WordWrap = true;
            AddChild(mLoadingAnimation = new GUILoadingAnimation(Game, AppLayoutNames.Unity_Image_ProgressBar, Game.Resources.SpriteSheetCommon.Unity_Loader_Round.Name));
            mCaption.SetResourceText(app.NativeTerms.downloadApp.rolloverConfirmationPopupExpiry);

            // Only two grid cells are used, matching the two values FillFromRolloverData writes.
            mInfo.ActiveCells = 2;
        }


        public GUICombobox Combo { get; private set; }


        public void SetFontInfo(GameFontInfo captionFont, GameFontInfo comboFont)
        {
            mCaption.SetFontInfo(captionFont);
            this.mComboFont = comboFont;
            Combo.InnerItem.Selected.SetFontInfo(comboFont);
        }

        /// <summary>
        /// Hides every data widget and the message and shows only the loader; PopBack is called on
        /// the drop-down here, as FillFromMessage also does.
        /// </summary>
        public void EnterProccessingMode()
        {
            mMessage.Visible = false;
            mCaption.Visible = false;
            Combo.Visible = false;
            Combo.DropDownItem.PopBack();
            mInfo.Visible = false;
            mLoadingAnimation.Visible = true;
        }

        public void FillFromMessage(String term)
        {
            mMessage.SetResourceText(term);
            mMessage.Visible = true;
            mCaption.Visible = false;
            Combo.Visible = false;
            Combo.DropDownItem.PopBack();
            mInfo.Visible = false;
            mLoadingAnimation.Visible = false;
        }

        /// <summary>
        /// Restores the data view; it is called only at the end of FillFromRolloverData, after the
        /// grid and combo have been written.
        /// </summary>
        private void ClearMessage()
        {
            mMessage.Visible = false;
            mCaption.Visible = true;
            Combo.Visible = true;
            mInfo.Visible = true;
            mLoadingAnimation.Visible = false;
        }

        /// <summary>
        /// Returns early, leaving the current view untouched, when no game logic is found, when it
        /// does not implement IRollover, or when investment or payout is null. For example,
        /// investment 100 and payout 180 become two cells of FormatCurrency text. The options from
        /// GetAvailableOptions are cast to AppPlatformBinaryOption and formatted with the game's
        /// option format.
        /// </summary>
        public void FillFromRolloverData(AppPlatformPositionBase position)
        {
            mCurrentGame = Game.Model.GetGameLogic(position.GameId);
            IRollover rollover = mCurrentGame as IRollover;

            if (mCurrentGame == null || rollover == null)
            {
                return;
            }

            String optionFormat = Game.Config.GetOptionFormat(mCurrentGame.GameName);

            decimal? investment = rollover.GetRolloverAmount(position);
            decimal? payout = rollover.GetRolloverPayout(position);

            if (investment == null || payout == null)
            {
                return;
            }
            mInfo.ClearData();
            mInfo.FillData(new AppPresentableData[] {
                 new AppPresentableData(Game.NativeTerms.downloadApp.rolloverConfirmationPopupInvestment, Game.Model.FormatCurrency((decimal)investment)),
                 new AppPresentableData(Game.NativeTerms.downloadApp.rolloverConfirmationPopupPayout, Game.Model.FormatCurrency((decimal)payout))});

            // Items are built with mComboFont, so the most recent SetFontInfo font applies;
            // RequestLayout re-measures the combo after its items change.
            Combo.Items.SetItems(ListItemCreator.FromBinaryOptions(Game, rollover.GetAvailableOptions(position).Cast<AppPlatformBinaryOption>(), optionFormat, optionFormat, mComboFont), false);
            Combo.Items.PopBack();
            Combo.RequestLayout();

            ClearMessage();
        }
    }
}
