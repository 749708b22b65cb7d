/*
 * Shows a confirmation popup for taking a position and moves it between data, processing, cancel
 * and message modes, each of which sets which rows, buttons, countdown and labels are visible. The
 * presenter fills it through EnterDataMode or EnterCancelMode. Both go through FillFromData and
 * drop the mode change, leaving an error message, when the fill fails. Button and close-button
 * clicks become the Approve, Cancel or OperationCancelled events, depending on mCancelMode and on
 * whether the cancel countdown has ended. Processing mode hides the close button and Update shows
 * it again after a wait; closing ends any streaming asset the dialog opened.
 */
namespace AssemblyCSharp
{
    using System;
    using System.Linq;
    using UnityEngine;

    public class ConfirmationDialog : GUICaptionDialog, ICancelConfirmationViewInput, IConfirmationViewInput, IDataViewInput, IMVCItem, IView, IViewBase, IDataView<AppTakePositionData>, ICancelConfirmationView, IConfirmationView
    {
        private GUIDialogAssetRow mAssetRow;
        /// <summary>
        /// True while a taken position can still be cancelled; it changes what the approve, cancel
        /// and close buttons do.
        /// </summary>
        private bool mCancelMode;
        private GUICountdownLayout mCountDownLayout;
        /// <summary>
        /// Set by the countdown's end event and cleared when cancel mode starts; once set, clicks
        /// no longer raise OperationCancelled.
        /// </summary>
        private bool mCountDownEndded;
        private AppPlatformPositionBase mCurrentPosition;
        private GUIDialogButtonLayout mButtons;
        private TakePositionActionBase mPendingAction;
        private GUIHorizontalGrid mHorizontalGrid;
        /// <summary>
        /// Stream opened by FillFromData for a new position; closeAssetStream ends it and clears
        /// the field.
        /// </summary>
        private GameStreamingAsset mAssetStream;
        private TakePositionActionBase mAction;
        private bool mAllowCancel;
        /// <summary>
        /// Raised in cancel mode while the countdown is still running, by the cancel button or the
        /// close button.
        /// </summary>
        public event Action OperationCancelled;

        /// <summary>
        /// Raised by the approve button outside cancel mode.
        /// </summary>
        public event Action Approve;

        /// <summary>
        /// Raised by the cancel button outside cancel mode, and by the close button whenever the
        /// cancel window is not open.
        /// </summary>
        public event Action Cancel;

        public ConfirmationDialog(PrivotiaApplicationBase app)
            : base(app, AppLayoutNames.Unity_Popup_Confirmation, app.NativeTerms.mobileApps.confirmation)
        {
            // Turns on the three-part background, so the band that SetFill reports between the
            // asset row and the grid is drawn.
            this.HasFill = true;
        }

        public void Initialize()
        {
        }

        protected override void Update()
        {
            base.Update();
            // After StartCloseButtonTimer, this check runs every frame until more than
            // mTimeToWaitBeforeButtonAppears seconds (20 by default) have passed. Then the timer
            // stops, and the close button is shown only if the dialog is still processing.
            // Example: a timer started at time 100 first passes at a frame after 120.
            if (this.mRunCloseButtonTimer && ((Time.time - this.mStartTimeToWaitBeforeButtonAppears) > this.mTimeToWaitBeforeButtonAppears))
            {
                if (this.mIsProcessing)
                {
                    base.Caption.CloseButton.Visible = true;
                }
                this.mRunCloseButtonTimer = false;
            }
        }

        protected override IGameDrawable LoadBackground(bool mirror)
        {
            return null;
        }

        public void SetDataAmount(int amount)
        {
            // Number of grid cells to show; FillFromData sets it to three.
            this.mHorizontalGrid.ActiveCells = amount;
        }

        public void FillAsset(AppPlatformAssetData asset, GameStreamingAsset stream, DateTime now, string direction)
        {
            this.mAssetRow.FillFromAsset(asset, stream, now, direction);
        }

        public void FillApprovePoistion(System.Collections.Generic.IEnumerable<AppPresentableData> data)
        {
            this.mHorizontalGrid.FillData(data);
        }

        public void SetPositionAction(TakePositionActionBase action)
        {
            // Resets to the same layout as a successful EnterDataMode but keeps the current
            // contents, and stores the action to be taken.
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCurrentPosition = null;
            this.mCancelMode = false;
            this.mAction = action;
            this.mButtons.ApproveButton.Visible = true;
            this.mButtons.CancelButton.Visible = true;
            base.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = true;
            this.mAssetRow.Visible = true;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
        }

        protected override void AddChildren()
        {
            base.AddChildren();
            // Clicks outside do not dismiss this dialog, so one of its buttons has to close it.
            this.ExitOnOutsideClick = false;
            // Children stack in ListPanel in this order: asset row, data grid, countdown/message
            // area, buttons. SetFill reads the first two.
            base.ListPanel.AddChild(this.mAssetRow = new GUIDialogAssetRow(base.Game, AppLayoutNames.Unity_Container_TableTop));
            base.ListPanel.AddChild(this.mHorizontalGrid = new GUIHorizontalGrid(base.Game, AppLayoutNames.Unity_Container_Table));
            base.ListPanel.AddChild(this.mCountDownLayout = new GUICountdownLayout(base.Game, string.Empty));
            base.ListPanel.AddChild(this.mButtons = new GUIDialogButtonLayout(base.Game));
            this.mCountDownLayout.MessageLabel.Alignment = TextAnchor.MiddleCenter;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCountDownLayout.CountDown.StopCountDown();
            // The countdown end only sets a flag; the click handlers read it.
            this.mCountDownLayout.CountDown.CountdownEnded += new EventHandler(this.CountdownEnd);
            this.mButtons.ApproveButton.SetTextResources(base.Game.Resources.ConfirmationDialogFont, TextAnchor.MiddleCenter, base.Game.NativeTerms.mobileApps.approve);
            this.mButtons.CancelButton.HorizontalStretch = true;
            this.mButtons.CancelButton.SetTextResources(base.Game.Resources.ConfirmationDialogFont, TextAnchor.MiddleCenter, base.Game.NativeTerms.mobileApps.cancel);
            base.Caption.SetCaptionTerm(base.Game.NativeTerms.mobileApps.confirmation);
            this.mButtons.CancelButton.OnClick += new Action(this.CancelClick);
            // The base class also subscribes its own close handler to this button, so a click runs
            // XClick and may also pop the dialog back.
            base.Caption.CloseButton.OnClick += new Action(this.XClick);
            this.mButtons.ApproveButton.OnClick += new Action(this.ApproveClick);
        }

        public override void SetFill()
        {
            // The fill band spans from the top of the asset row to the bottom of the grid;
            // GUICaptionDialog.OnLayout uses it.
            base.FillStart = this.mAssetRow.Position.yMin;
            base.FillEnd = this.mHorizontalGrid.Position.yMax;
        }

        private void CountdownEnd(object sender, EventArgs args)
        {
            this.mCountDownEndded = true;
        }

        private void ApproveClick()
        {
            if (!this.mCancelMode)
            {
                if (this.Approve != null)
                {
                    this.Approve();
                }
            }
            else
            {
                // In cancel mode, approving keeps the taken position, so no event is raised; the
                // dialog shows a success message and closes after half a second.
                this.MessageAndClose(base.Game.NativeTerms.mobileApps.successfulOperation, 0.5f);
            }
        }

        private void XClick()
        {
            // While the cancel window is open, the close button cancels the taken operation.
            // Otherwise, including cancel mode after the countdown has ended, it raises Cancel.
            if (this.mCancelMode && !this.mCountDownEndded)
            {
                if (this.OperationCancelled != null)
                {
                    this.OperationCancelled();
                }
            }
            else if (this.Cancel != null)
            {
                this.Cancel();
            }
        }

        private void CancelClick()
        {
            // Unlike the close button, this button does nothing in cancel mode once the countdown
            // has ended.
            if (this.mCancelMode)
            {
                if (!this.mCountDownEndded && (this.OperationCancelled != null))
                {
                    this.OperationCancelled();
                }
            }
            else if (this.Cancel != null)
            {
                this.Cancel();
            }
        }

        public override string GUIType
        {
            get
            {
                return "Confirmation";
            }
        }

        /// <summary>
        /// Fills before setting mCancelMode; if the fill fails it stays in message-and-close.
        /// </summary>
        public void EnterCancelMode(AppTakePositionData data)
        {
            this.mAssetRow.Visible = true;
            if (!this.FillFromData(data))
                return;
            this.mCancelMode = true;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mButtons.ApproveButton.Visible = true;
            this.mButtons.CancelButton.Visible = true;
            base.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = true;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownEndded = false;
            // CancelTime is taken as milliseconds, so 5000 gives a five-second window.
            // mCountDownEndded is cleared just before, so an earlier end does not carry over.
            this.mCountDownLayout.CountDown.StartCountDown(new TimeSpan(0, 0, 0, 0, data.CancelTime));
            this.mCountDownLayout.CountDown.Visible = true;
        }

        public void EnterMessageMode(string term)
        {
            // Stopping the countdown and leaving cancel mode means later clicks no longer raise
            // OperationCancelled.
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCancelMode = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mButtons.ApproveButton.Visible = false;
            this.mButtons.CancelButton.Visible = false;
            base.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = false;
            this.mAssetRow.Visible = false;
            this.mCountDownLayout.MessageLabel.Visible = true;
            this.mCountDownLayout.MessageLabel.SetResourceText(term);
        }

        public void MessageAndClose(string term, float delay)
        {
            this.EnterMessageMode(term);
            // The delayed PopBack keeps the message on screen before the popup closes. The close
            // button, which EnterMessageMode showed, is hidden again afterwards.
            base.PopBack(delay);
            this.closeAssetStream();
            base.Caption.CloseButton.Visible = false;
        }

        private void closeAssetStream()
        {
            if (this.mAssetStream != null)
            {
                // OnEnd is called and the field is cleared, so a later call from Close does
                // nothing.
                this.mAssetStream.OnEnd();
                this.mAssetStream = null;
            }
        }

        private void Error()
        {
            this.MessageAndClose(base.Game.NativeTerms.mobileApps.errorOperationFailed, 2f);
        }

        private bool FillFromData(AppTakePositionData data)
        {
            // Selects the first position tab and the first selected game on the main desk. Any
            // exception here is caught and ignored, and the fill goes on.
            try
            {
                ((PrivotiaApplication)base.Game).MainScreen.Desk.PositionInfoContainer.Positions.SelectAndInvoke(0);
                ((PrivotiaApplication)base.Game).MainScreen.Desk.PositionInfoContainer.Games.SelectAndInvoke(Enumerable.FirstOrDefault<GameLogicBase>(base.Game.Model.GameSelectionModel.SelectedGames).GameName);
            }
            catch
            {
            }
            // Game logic is looked up by the name carried in the data, not by the desk selection
            // above.
            GameLogicBase gameLogic = base.Game.Model.GetGameLogic(data.GameName);
            // A missing game logic, option or asset ends the flow with an error message that
            // closes after two seconds, and the fill reports failure.
            if (((gameLogic == null) || (data.Option == null)) || (data.Asset == null))
            {
                this.Error();
                return false;
            }
            else
            {
                AppPlatformAssetData asset = data.Asset;
                this.mAssetRow.Visible = true;
                // An existing position is shown with its own rate and taken time; a new one gets a
                // live stream instead.
                if (data.Position != null)
                {
                    ISimplePosition position = data.Position as ISimplePosition;
                    if (position != null)
                    {
                        // Call is shown as "call" and any other value as "put".
                        this.mAssetRow.FillFromAsset(asset, position.GetRate(), position.GetTakenTime(), (data.Direction == AppTakePositionDirection.Call) ? "call" : "put");
                    }
                    else
                    {
                        // A position that is not an ISimplePosition supplies no rate or time, so
                        // the asset row is hidden.
                        this.mAssetRow.Visible = false;
                    }
                }
                else
                {
                    GameStreamingAsset stream = base.Game.Model.GraphDataModel.RequestStreamingGraphData(new AppGraphDataRequest(gameLogic.GameName, data.Asset, data.Option, null, null));
                    // A null stream is handled like missing data: error message, delayed close and
                    // a failed fill.
                    if (stream == null)
                    {
                        this.Error();
                        return false;
                    }
                    // Kept so that Close or MessageAndClose can end it.
                    this.mAssetStream = stream;
                    this.FillAsset(asset, stream, base.Game.Model.Time.UtcNow, (data.Direction == AppTakePositionDirection.Call) ? "call" : "put");
                }
                this.SetDataAmount(3);
                // The grid content comes from the game logic for this take-position data.
                this.FillApprovePoistion(gameLogic.PresentableDataFromTakePositionData(data));
            }
            return true;
        }

        public void EnterDataMode(AppTakePositionData data)
        {
            // Clearing both flags stops Update from bringing back the close button after an
            // earlier processing phase.
            this.mIsProcessing = false;
            this.mRunCloseButtonTimer = false;
            this.mAssetRow.Visible = true;
            if (!this.FillFromData(data))
                return;
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCurrentPosition = null;
            this.mCancelMode = false;
            this.mButtons.ApproveButton.Visible = true;
            this.mButtons.CancelButton.Visible = true;
            base.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = true;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mCancelMode = false;
        }

        public void EnterProcessingMode(string term)
        {
            this.mHorizontalGrid.Visible = true;
            this.mAssetRow.Visible = true;
            this.mCountDownLayout.LoadingAnimation.Visible = true;
            this.mButtons.ApproveButton.Visible = false;
            this.mButtons.CancelButton.Visible = false;
            // The close button is hidden now; Update shows it again if processing lasts longer
            // than the wait.
            base.Caption.CloseButton.Visible = false;
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCountDownLayout.MessageLabel.Visible = true;
            this.mCountDownLayout.MessageLabel.SetResourceText(base.Game.NativeTerms.mobileApps.processing);
            this.StartCloseButtonTimer();
            // Update checks this flag when the wait is over.
            this.mIsProcessing = true;
            this.mCancelMode = false;
        }

        private void StartCloseButtonTimer()
        {
            // Time.time is in seconds since startup, which matches the comparison in Update.
            this.mStartTimeToWaitBeforeButtonAppears = Time.time;
            this.mRunCloseButtonTimer = true;
        }

        public void Open()
        {
            base.Pop();
        }

        public void Close()
        {
            base.PopBack();
            // Closing also ends the stream opened for a new position.
            this.closeAssetStream();
        }

        private bool mRunCloseButtonTimer;
        private float mStartTimeToWaitBeforeButtonAppears;
        /// <summary>
        /// Seconds to wait in processing mode before the close button is shown again.
        /// </summary>
        private float mTimeToWaitBeforeButtonAppears = 20f;
        private bool mIsProcessing;
    }
}
