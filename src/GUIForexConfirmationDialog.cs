/*
 * Runs a confirmation popup for a forex trade that switches between four layouts. The data layout
 * shows Approve and Cancel, the processing layout shows a spinner with no buttons, the cancel
 * layout runs a countdown while the placed trade can still be cancelled, and the message layout
 * shows only a text. FillFromData loads the trade details into a table and opens a live rate
 * stream. Update pumps that stream each frame, and every AssetUpdated event recomputes the spread,
 * take-profit and stop-loss rates through ForexGameModel into a three-cell row. The button
 * handlers raise Approve, Cancel or OperationCancelled, or close the dialog, depending on
 * mCancelMode, and closing ends the stream.
 */
namespace AssemblyCSharp
{
    
    
    public class GUIForexConfirmationDialog : GUICaptionDialog, IDataView<AppTakePositionData>, ICancelConfirmationViewInput
    {
        
        public event System.Action OperationCancelled;
        
        public event System.Action Approve;
        
        public event System.Action Cancel;
        
        /// <summary>
        /// Three-cell row that shows the spread, take-profit and stop-loss rates; it is refilled
        /// from mAssetData on every rate update.
        /// </summary>
        private GUIHorizontalGrid mAssetRow;
        
        /// <summary>
        /// Table of trade details produced by the game logic; FillFromData sets it to four cells.
        /// </summary>
        private GUIHorizontalGrid mHorizontalGrid;
        
        private GUIDialogButtonLayout mButtons;
        
        private GUICountdownLayout mCountDownLayout;
        
        private TakePositionActionBase mPendingAction;
        
        private TakePositionActionBase mAction;
        
        private bool mAllowCancel;
        
        /// <summary>
        /// Set to true only by EnterCancelMode and reset by every other mode change; it decides
        /// what each of the three buttons does.
        /// </summary>
        private bool mCancelMode;
        
        private AppPlatformPositionBase mCurrentPosition;
        
        /// <summary>
        /// Live rate stream for the traded asset, pumped by Update; it is set in FillFromData and
        /// set back to null by CloseAssetStream or ReleaseAssetStream.
        /// </summary>
        private GameStreamingAsset mAssetStream;
        
        /// <summary>
        /// Set when the countdown fires its end event and reset when cancel mode starts; once it is
        /// true, the Cancel button no longer raises OperationCancelled.
        /// </summary>
        private bool mCountDownEndded;
        
        /// <summary>
        /// Holds "buy" or "sell" according to the trade direction, and is passed as is to
        /// GetBuySellData.
        /// </summary>
        private string mType;
        
        private AppForexSelection mSelection;
        
        private string mAssetFormat;
        
        /// <summary>
        /// Backing data for mAssetRow in a fixed order: index 0 is the spread, 1 the take profit
        /// and 2 the stop loss.
        /// </summary>
        private AppPresentableData[] mAssetData = new AppPresentableData[3];
        
        public GUIForexConfirmationDialog(PrivotiaApplicationBase app) : 
                base(app, AppLayoutNames.Unity_Popup_Confirmation, app.NativeTerms.mobileApps.confirmation)
        {
            this.HasFill = true;
            // Each cell reads N/A until FillAssetData receives a rate it can use.
            this.mAssetData[0] = new AppPresentableData("(t)Spread Rate", "N/A");
            this.mAssetData[1] = new AppPresentableData("(t)Take Profit Rate", "N/A");
            this.mAssetData[2] = new AppPresentableData("(t)Stop Loss Rate", "N/A");
        }

        public void Initialize()
        {
        }
        
        /// <summary>
        /// The dialog supplies no background drawable of its own.
        /// </summary>
        protected override IGameDrawable LoadBackground(bool mirror)
        {
            return null;
        }
        
        public void SetDataAmount(int amount)
        {
            this.mHorizontalGrid.ActiveCells = amount;
        }
        
        public void FillApprovePoistion(System.Collections.Generic.IEnumerable<AppPresentableData> data)
        {
            this.mHorizontalGrid.FillData(data);
        }
        
        /// <summary>
        /// Restores the normal approve/cancel layout and stores the action; unlike EnterDataMode,
        /// it loads no data and opens no stream.
        /// </summary>
        public void SetPositionAction(TakePositionActionBase action)
        {
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCurrentPosition = null;
            this.mCancelMode = false;
            this.mAction = action;
            this.mButtons.ApproveButton.Visible = true;
            this.mButtons.CancelButton.Visible = true;
            this.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = true;
            this.mAssetRow.Visible = true;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
        }
        
        protected override void AddChildren()
        {
            base.AddChildren();
            // Clicking outside the dialog does not dismiss it, so it can only be closed through
            // its own buttons or code.
            this.ExitOnOutsideClick = false;
            this.ListPanel.AddChild(this.mAssetRow = new GUIHorizontalGrid(this.Game, AppLayoutNames.Unity_Container_TableTop));
            this.ListPanel.AddChild(this.mHorizontalGrid = new GUIHorizontalGrid(this.Game, AppLayoutNames.Unity_Container_Table));
            this.ListPanel.AddChild(this.mCountDownLayout = new GUICountdownLayout(this.Game, string.Empty));
            this.ListPanel.AddChild(this.mButtons = new GUIDialogButtonLayout(this.Game));
            // Matches the three entries of mAssetData.
            this.mAssetRow.ActiveCells = 3;
            this.mCountDownLayout.MessageLabel.Alignment = UnityEngine.TextAnchor.MiddleCenter;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mCountDownLayout.CountDown.Visible = false;
            // The countdown stays stopped and hidden until EnterCancelMode starts it.
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.CountdownEnded += new System.EventHandler(this.CountdownEnd);
            this.mButtons.ApproveButton.SetTextResources(this.Game.Resources.ConfirmationDialogFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.approve);
            this.mButtons.CancelButton.HorizontalStretch = true;
            this.mButtons.CancelButton.SetTextResources(this.Game.Resources.ConfirmationDialogFont, UnityEngine.TextAnchor.MiddleCenter, this.Game.NativeTerms.mobileApps.cancel);
            this.Caption.SetCaptionTerm(this.Game.NativeTerms.mobileApps.confirmation);
            this.mButtons.CancelButton.OnClick += new System.Action(this.CancelClick);
            this.Caption.CloseButton.OnClick += new System.Action(this.XClick);
            this.mButtons.ApproveButton.OnClick += new System.Action(this.ApproveClick);
        }
        
        /// <summary>
        /// The fill spans from the top of the asset row to the bottom of the details table.
        /// </summary>
        public override void SetFill()
        {
            this.FillStart = this.mAssetRow.Position.yMin;
            this.FillEnd = this.mHorizontalGrid.Position.yMax;
        }
        
        public override void OnLayout(UnityEngine.Rect newPosition)
        {
            base.OnLayout(newPosition);
        }
        
        private void CountdownEnd(object sender, System.EventArgs args)
        {
            this.mCountDownEndded = true;
        }
        
        /// <summary>
        /// In normal mode the click is passed to the Approve subscribers; in cancel mode it keeps
        /// the placed trade and only closes the dialog.
        /// </summary>
        private void ApproveClick()
        {
            if ((this.mCancelMode == false))
            {
                if ((this.Approve != null))
                {
                    this.Approve();
                }
            }
            else
            {
                this.Close();
            }
        }
        
        /// <summary>
        /// The caption's X button raises Cancel in normal mode; in cancel mode it closes the dialog
        /// and raises no event.
        /// </summary>
        private void XClick()
        {
            if ((this.mCancelMode == false))
            {
                if ((this.Cancel != null))
                {
                    this.Cancel();
                }
            }
            else
            {
                this.Close();
            }
        }
        
        /// <summary>
        /// In cancel mode the click raises OperationCancelled only while the countdown is still
        /// running; after it ends the click does nothing. Outside cancel mode it raises Cancel, the
        /// same as the X button.
        /// </summary>
        private void CancelClick()
        {
            if ((this.mCancelMode == true))
            {
                if ((this.mCountDownEndded == false))
                {
                    if ((this.OperationCancelled != null))
                    {
                        this.OperationCancelled();
                    }
                }
            }
            else
            {
                if ((this.Cancel != null))
                {
                    this.Cancel();
                }
            }
        }
        
        public override string GUIType
        {
            get
            {
                return "Confirmation";
            }
        }
        
        public void EnterCancelMode(AppTakePositionData data)
        {
            // FillFromData may call Error, which switches to message mode and starts closing; then
            // the dialog stays so.
            if (!this.FillFromData(data))
                return;
            this.mCancelMode = true;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mButtons.ApproveButton.Visible = true;
            this.mButtons.CancelButton.Visible = true;
            this.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = true;
            this.mAssetRow.Visible = true;
            this.mCountDownLayout.MessageLabel.Visible = false;
            // Reset before starting, so that the end of an earlier countdown does not block
            // cancelling this trade.
            this.mCountDownEndded = false;
            // CancelTime is read as milliseconds, because this constructor takes days, hours,
            // minutes, seconds and milliseconds; for example, 5000 gives a five-second countdown.
            this.mCountDownLayout.CountDown.StartCountDown(new System.TimeSpan(0, 0, 0, 0, data.CancelTime));
            this.mCountDownLayout.CountDown.Visible = true;
        }
        
        /// <summary>
        /// Hides the tables and every button except the caption's X, stops the countdown, leaves
        /// cancel mode and shows the given resource term.
        /// </summary>
        public void EnterMessageMode(string term)
        {
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCancelMode = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mButtons.ApproveButton.Visible = false;
            this.mButtons.CancelButton.Visible = false;
            this.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = false;
            this.mAssetRow.Visible = false;
            this.mCountDownLayout.MessageLabel.Visible = true;
            this.mCountDownLayout.MessageLabel.SetResourceText(term);
        }
        
        /// <summary>
        /// By the time ReleaseAssetStream runs, PopBack(delay) has already called CloseAssetStream,
        /// which sets the field to null, so the release finds no stream.
        /// </summary>
        public void MessageAndClose(string term, float delay)
        {
            this.EnterMessageMode(term);
            this.PopBack(delay);
            this.ReleaseAssetStream();
        }
        
        /// <summary>
        /// Ends the stream and drops it without removing the AssetUpdated handler, unlike
        /// CloseAssetStream.
        /// </summary>
        private void ReleaseAssetStream()
        {
            if ((this.mAssetStream != null))
            {
                this.mAssetStream.OnEnd();
                this.mAssetStream = null;
            }
        }
        
        /// <summary>
        /// Shows the generic "operation failed" term and closes after a delay of 2.
        /// </summary>
        private void Error()
        {
            this.MessageAndClose(this.Game.NativeTerms.mobileApps.errorOperationFailed, 2);
        }
        
        /// <summary>
        /// Loads the trade details and opens a live rate stream for the asset. A missing game
        /// logic, option, asset or stream turns the dialog into a two-second error notice and
        /// returns false.
        /// </summary>
        private bool FillFromData(AppTakePositionData data)
        {
            GameLogicBase logic = this.Game.Model.GetGameLogic(data.GameName);
            if (((logic == null) 
                        || ((data.Option == null) 
                        || (data.Asset == null))))
            {
                this.Error();
                return false;
            }
            AppPlatformAssetData asset = data.Asset;
            // Any direction other than Call counts as a sell.
            if ((data.Direction == AppTakePositionDirection.Call))
            {
                this.mType = "buy";
            }
            else
            {
                this.mType = "sell";
            }
            this.mSelection = null;
            // The forex selection is taken only from the first additional item and only if it has
            // that type; otherwise mSelection stays null and the rate cells read N/A.
            if (((data.AdditionalData != null) 
                        && (data.AdditionalData.Length > 0)))
            {
                this.mSelection = (data.AdditionalData[0] as AppForexSelection);
            }
            this.mAssetRow.Visible = true;
            // Three tail digits are used when the asset gives none.
            int digits = 3;
            if (asset.tailDigits.HasValue)
            {
                digits = asset.tailDigits.Value;
            }
            this.mAssetFormat = GameCommon.TailDigitsToFormatOmit(digits);
            GameStreamingAsset assetStream = this.Game.Model.GraphDataModel.RequestStreamingGraphData(new AppGraphDataRequest(logic.GameName, data.Asset, data.Option, null, null));
            if ((assetStream == null))
            {
                this.Error();
                return false;
            }
            // Ends any earlier stream and removes its handler before the new stream is stored, so
            // only one stream feeds the asset row.
            this.CloseAssetStream();
            this.mAssetStream = assetStream;
            this.StartAsset();
            // The details table shows four cells of the logic's presentable data.
            this.SetDataAmount(4);
            this.FillApprovePoistion(logic.PresentableDataFromTakePositionData(data));
            return true;
        }
        
        /// <summary>
        /// Writes N/A into all three cells unless a rate, a stream, a type, a selection and a
        /// format are all present; otherwise it formats the rate, take profit and stop loss from
        /// GetBuySellData with the asset's digit format. In both cases it then refreshes the row.
        /// </summary>
        public void FillAssetData(System.Nullable<decimal> rate)
        {
            if (((rate.HasValue == false) 
                        || ((this.mAssetStream == null) 
                        || ((rate.HasValue == false) 
                        || ((this.mType == null) 
                        || ((this.mSelection == null) 
                        || (this.mAssetFormat == null)))))))
            {
                this.mAssetData[0].Data = "N/A";
                this.mAssetData[1].Data = "N/A";
                this.mAssetData[2].Data = "N/A";
            }
            else
            {
                AppForexBuySellData data = this.Game.Model.ForexGameModel.GetBuySellData(this.mSelection, rate.Value, this.mType);
                this.mAssetData[0].Data = string.Format(this.mAssetFormat, data.Rate);
                this.mAssetData[1].Data = string.Format(this.mAssetFormat, data.TakeProfit);
                this.mAssetData[2].Data = string.Format(this.mAssetFormat, data.StopLoss);
            }
            this.mAssetRow.FillData(this.mAssetData);
        }
        
        /// <summary>
        /// Does nothing when no stream is open; otherwise it ends the stream, removes this dialog's
        /// handler and drops the reference.
        /// </summary>
        public void CloseAssetStream()
        {
            if ((this.mAssetStream == null))
            {
                return;
            }
            this.mAssetStream.OnEnd();
            this.mAssetStream.AssetUpdated -= new System.EventHandler<GameAssetData.AssetChangeEventArgs>(this.AssetUpdated);
            this.mAssetStream = null;
        }
        
        private void AssetUpdated(object sender, GameAssetData.AssetChangeEventArgs e)
        {
            this.FillAssetData(e.Rate);
        }
        
        /// <summary>
        /// The stream is advanced only from this frame update, so rates arrive only while the
        /// dialog is being updated.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if ((this.mAssetStream != null))
            {
                this.mAssetStream.Update();
            }
        }
        
        /// <summary>
        /// mAssetStream must already be set. After subscribing, applying a null history and
        /// starting the stream, it fills the row with the current rate, so the row shows a value or
        /// N/A before the first update arrives.
        /// </summary>
        public void StartAsset()
        {
            this.mAssetStream.AssetUpdated += new System.EventHandler<GameAssetData.AssetChangeEventArgs>(this.AssetUpdated);
            this.mAssetStream.ApplyHistory(null);
            this.mAssetStream.OnStart();
            this.FillAssetData(this.mAssetStream.CurrentRate);
        }
        
        /// <summary>
        /// Loads the trade and shows the approve/cancel layout. If the data is incomplete,
        /// FillFromData has already switched the dialog to the closing error message and the method
        /// stops there.
        /// </summary>
        public void EnterDataMode(AppTakePositionData data)
        {
            if (!this.FillFromData(data))
                return;
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCurrentPosition = null;
            this.mCancelMode = false;
            this.mButtons.ApproveButton.Visible = true;
            this.mButtons.CancelButton.Visible = true;
            this.Caption.CloseButton.Visible = true;
            this.mHorizontalGrid.Visible = true;
            this.mAssetRow.Visible = true;
            this.mCountDownLayout.MessageLabel.Visible = false;
            this.mCountDownLayout.LoadingAnimation.Visible = false;
            this.mCancelMode = false;
        }
        
        /// <summary>
        /// Hides all three buttons, including the caption's X, so the user cannot act while the
        /// operation runs; the rate stream keeps updating underneath the spinner.
        /// </summary>
        public void EnterProcessingMode(string term)
        {
            this.mHorizontalGrid.Visible = true;
            this.mAssetRow.Visible = true;
            this.mCountDownLayout.LoadingAnimation.Visible = true;
            this.mButtons.ApproveButton.Visible = false;
            this.mButtons.CancelButton.Visible = false;
            this.Caption.CloseButton.Visible = false;
            this.mCountDownLayout.CountDown.StopCountDown();
            this.mCountDownLayout.CountDown.Visible = false;
            this.mCountDownLayout.MessageLabel.Visible = true;
            this.mCountDownLayout.MessageLabel.SetResourceText(term);
            this.mCancelMode = false;
        }
        
        public void Open()
        {
            this.Pop();
        }
        
        /// <summary>
        /// Every delayed close also ends the rate stream.
        /// </summary>
        public override void PopBack(float delay)
        {
            base.PopBack(delay);
            this.CloseAssetStream();
        }
        
        /// <summary>
        /// Uses the parameterless PopBack, then ends and drops any stream that is still open.
        /// </summary>
        public void Close()
        {
            this.PopBack();
            this.ReleaseAssetStream();
        }
    }
}
