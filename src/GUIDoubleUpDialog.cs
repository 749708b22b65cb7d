/*
 * Shows a confirmation dialog for doubling up a position. EnterDataMode looks up the game logic
 * for the position's game, takes a streaming asset from it, and fills the rate row, data grid and
 * description. EnterMessageMode and EnterProcessingMode switch which parts are visible. The
 * approve, cancel and caption close buttons raise Approve or Cancel. The dialog holds at most one
 * streaming asset, ending the old one before taking another and again on close.
 */
using System;
using UnityEngine;
using LitJson;


namespace AssemblyCSharp
{
    public class GUIDoubleUpDialog : GUICaptionDialog, IDataView<DoubleUpDialogData>
    {
        public event Action Approve;
        public event Action Cancel;
        GUIRateLayout mRate;
        GUIHorizontalGrid mGridData;
        GUIDialogButtonLayout mButtons;
        GUIDialogDescriptionLayout mDescription;
        /// <summary>
        /// Owned by the dialog: closeStreamingAsset calls OnEnd on it once and clears the
        /// reference, so a second close does nothing.
        /// </summary>
        GameStreamingAsset mAsset;
        GameLogicBase mCurrentGameLogics;

        DoubleUpDialogData mData;

        public GUIDoubleUpDialog(PrivotiaApplicationBase app) :
        base(app, AppLayoutNames.Unity_Popup_Confirmation, app.NativeTerms.mobileApps.doubleup)
        {
            HasFill = true;
            // The caption close button raises Cancel, just as the cancel button does.
            Caption.CloseButton.OnClick += cancel;
        }

        void approve()
        {
            if (Approve != null)
            {
                Approve();
            }
        }

        void cancel()
        {
            if (Cancel != null)
            {
                Cancel();
            }
        }



        protected override void AddChildren()
        {
            base.AddChildren();
            ListPanel.AddChild(mGridData = new GUIHorizontalGrid(Game, string.Empty));
            ListPanel.AddChild(mRate = new GUIRateLayout(Game, string.Empty));
            ListPanel.AddChild(mDescription = new GUIDialogDescriptionLayout(Game, string.Empty));
            ListPanel.AddChild(mButtons = new GUIDialogButtonLayout(Game, string.Empty));
            mButtons.ApproveButton.SetTextResources(Game.Resources.DoubleUpDialogFont, TextAnchor.MiddleCenter, Game.NativeTerms.mobileApps.approve);
            mButtons.CancelButton.SetTextResources(Game.Resources.DoubleUpDialogFont, TextAnchor.MiddleCenter, Game.NativeTerms.mobileApps.cancel);
            mButtons.ApproveButton.OnClick += approve;
            mButtons.CancelButton.OnClick += cancel;
        }


        /// <summary>
        /// The fill band runs from the top of the grid to the bottom of the rate row, so it depends
        /// on the grid being placed above the rate row in AddChildren.
        /// </summary>
        public override void SetFill()
        {
            FillStart = mGridData.Position.y;
            FillEnd = mRate.Position.yMax;
        }

        public override void OnLayout(Rect newPosition)
        {
            base.OnLayout(newPosition);
        }

        public override string GUIType
        {
            get { return "Double up dialog"; }
        }


        /// <summary>
        /// Hides the data and the buttons, leaving only the description text and the close button.
        /// </summary>
        public void EnterMessageMode(string term)
        {
            mRate.Visible = false;
            mGridData.Visible = false;
            mButtons.Visible = false;
            mDescription.Visible = true;
            Caption.CloseButton.Visible = true;
            mDescription.EnterMessageMode(term);
        }

        private void ResolveGameLogic()
        {
            if (mData == null)
            {
                mCurrentGameLogics = null;
                return;
            }
            mCurrentGameLogics = Game.Model.GetGameLogic(mData.Position.GameId);
        }

        /// <summary>
        /// Shows the message and schedules the pop after delay, but ends the streaming asset at
        /// once.
        /// </summary>
        public void MessageAndClose(string term, float delay)
        {
            EnterMessageMode(term);
            PopBack(delay);
            closeStreamingAsset();
        }

        private void closeStreamingAsset()
        {
            if (mAsset != null)
            {
                mAsset.OnEnd();
                mAsset = null;
            }
        }


        /// <summary>
        /// mData is replaced before the checks. If no game logic is found, the method returns with
        /// the old asset and visibility untouched. If the logic gives no asset, the old asset has
        /// already been ended and visibility is still left unchanged.
        /// </summary>
        public void EnterDataMode(DoubleUpDialogData data)
        {
            mData = data;
            ResolveGameLogic();
            if (mCurrentGameLogics == null)
            {
                return;
            }

            closeStreamingAsset();
            GameStreamingAsset asset = mCurrentGameLogics.StreamingAssetFromPosition(data.Position);
            if (asset == null)
            {
                return;
            }
            mAsset = asset;
            mRate.Visible = true;
            mGridData.Visible = true;
            mDescription.Visible = true;
            mButtons.Visible = true;
            Caption.CloseButton.Visible = true;

            mRate.FillFromData(asset, data.Direction);
            mGridData.FillData(mCurrentGameLogics.PresentableDataFromPosition(data.Position));
            mDescription.EnterDescriptionMode(Game.NativeTerms.downloadApp.DoubleYourInvestment, Game.NativeTerms.downloadApp.doubleupCOnfirmationPopupDescription);
        }

        /// <summary>
        /// Keeps the data visible but hides the action buttons and the close button while
        /// processing is shown.
        /// </summary>
        public void EnterProcessingMode(string term)
        {
            mRate.Visible = true;
            mGridData.Visible = true;
            mDescription.Visible = true;
            mButtons.Visible = false;
            mDescription.EnterProcessingMode();
            Caption.CloseButton.Visible = false;
        }

        public void Open()
        {
            Pop();
        }
        /// <summary>
        /// Unlike MessageAndClose, this pops back at once and then ends the asset.
        /// </summary>
        public void Close()
        {
            PopBack();
            closeStreamingAsset();
        }

        public void Initialize()
        {
        }
    }
}
