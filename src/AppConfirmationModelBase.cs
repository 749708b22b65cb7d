/*
 * Drives the confirmation dialog for taking a position. The base model binds one view and input at
 * a time. Rebinding closes the old view, moves the Approve and Cancel handlers to the new input,
 * and the cancel subclass moves OperationCancelled too. In AppTakePositionConfirmation,
 * StartTakePosition binds and opens the view and looks up the game logic. Confirm stamps the take
 * time and hands the request to that logic. OnPositionResult then either approves at once or opens
 * a countdown that ends in Done unless OperationCancelled runs first. mData holds the single live
 * request, and results or callbacks for any other request are dropped.
 */
using System;

namespace AssemblyCSharp
{
    public class TakePositionEventArgs : EventArgs
    {

        public TakePositionEventArgs(AppTakePositionData data)
        {
            Data = data;
        }

        public AppTakePositionData Data
        {
            get;
            private set;
        }
    }

    public abstract class AppCancelConfirmationModelBase : AppConfirmationModelBase
    {
        public AppCancelConfirmationModelBase(AppMainModel mainMode) : base(mainMode)
        {
        }

        protected override void Set(IConfirmationView view, IConfirmationViewInput input)
        {
            // Unhook the old input before base.Set replaces mInput, so an earlier dialog can no
            // longer trigger OperationCancelled on this model.
            ICancelConfirmationViewInput CancelViewInput = mInput as ICancelConfirmationViewInput;
            if (CancelViewInput != null)
            {
                CancelViewInput.OperationCancelled -= OperationCancelled;
            }
            base.Set(view, input);
            // Cast again because base.Set has just replaced mInput with the new input.
            CancelViewInput = mInput as ICancelConfirmationViewInput;
            if (CancelViewInput != null)
            {
                CancelViewInput.OperationCancelled += OperationCancelled;
            }
        }

        public abstract void OperationCancelled();
    }

    public abstract class AppConfirmationModelBase : AppInnerModelBase
    {
        public AppConfirmationModelBase(AppMainModel mainMode) : base(mainMode)
        {
        }

        protected IConfirmationView mView { get; private set; }
        protected IConfirmationViewInput mInput { get; private set; }

        /// <summary>
        /// The old view is closed and the old handlers removed before binding, so only the newest
        /// input drives Confirm and Cancel. input must not be null: the subscriptions below
        /// dereference it without a check.
        /// </summary>
        protected virtual void Set(IConfirmationView view, IConfirmationViewInput input)
        {
            if(mView != null)
            {
                mView.Close();
            }
            if(mInput != null)
            {
                mInput.Approve -= Confirm;
                mInput.Cancel -= Cancel;
            }
            mView = view;
            mInput = input;
            mInput.Approve += Confirm;
            mInput.Cancel += Cancel;
        }

        public abstract void Confirm();

        public abstract void Cancel();
    }

    public class AppTakePositionConfirmation : AppCancelConfirmationModelBase
    {
        private AppTakePositionData mData;
        private GameLogicBase mGame;
        /// <summary>
        /// Reset by StartTakePosition, set by OperationCancelled, and read by Done to skip the
        /// final approval.
        /// </summary>
        private bool mOperationCancelled;
        public AppTakePositionConfirmation(AppMainModel mainModel) : base(mainModel)
        {
        }

        public delegate void OnPositionFinallyApprovedHandler(object sender, TakePositionEventArgs args);
        /// <summary>
        /// Raised when the position is final: either no cancel window applies, or the countdown ran
        /// out without a cancel.
        /// </summary>
        public event OnPositionFinallyApprovedHandler OnPositionFinallyApproved;
        /// <summary>
        /// Raised when a cancel window opens; OnPositionFinallyApproved may still follow from Done.
        /// </summary>
        public event OnPositionFinallyApprovedHandler OnPositionTaken;

        public override void InnerInitialize()
        {
            
        }

        /// <summary>
        /// The view is opened before mData is set. When no game logic is found, the dialog shows a
        /// failure message and closes itself.
        /// </summary>
        public void StartTakePosition(AppTakePositionData data, ICancelConfirmationView view,ICancelConfirmationViewInput input, string productName)
        {
            Set(view,input);
            mView.Open();
            mData = data;
            mGame = MainModel.GetGameLogic(data.GameName);
            mOperationCancelled = false;
            if (mGame == null)
            {
                GameLogger.ErrorLog("take position error");
                mView.MessageAndClose(MainModel.NativeTerms.errorOperationFailed, 2f);
            }
            else
            {
                mView.EnterDataMode(data);
                // Games without pre-confirmation skip waiting for Approve and send the request
                // straight away.
                if (!MainModel.Config.PreConfirmation(mGame.GameName))
                {
                    Confirm();
                }
            }
            // The click report is sent even when no game logic was found. Call maps to "call",
            // anything else to "put".
            if (productName != null && productName.Length > 0 && !MainModel.Config.AvoidPreClickPost)
            {
                MainModel.Connection.SendClick(productName, data.Direction == AppTakePositionDirection.Call ? "call" : "put", data.Asset.id.Value, data.Option.GetId()); 
            }
        }

        /// <summary>
        /// A result for any request other than the current mData is ignored, including results that
        /// arrive after Cancel or OperationCancelled have cleared mData.
        /// </summary>
        public void OnPositionResult(AppTakePositionData data)
        {
            if (data != mData)
            {
                return;
            }
            if (data.Errors != null)
            {
                // Error text that is empty or only whitespace falls back to the generic network
                // error message.
                if (data.Errors.Trim().Length > 0) {
                    mView.MessageAndClose(data.Errors, 2f);
                }
                else {
                    mView.MessageAndClose(MainModel.NativeTerms.errorNetworkError, 2f);
                }
            }
            else
            {
                if (data.Position != null)
                {
                    // A missing position, or one implementing ISimplePosition that reports itself
                    // invalid, counts as a network error. Other position types pass through.
                    ISimplePosition SimplePosition = data.Position as ISimplePosition;
                    if (SimplePosition != null && !SimplePosition.IsValid())
                    {
                        mView.MessageAndClose(MainModel.NativeTerms.errorNetworkError, 2f);
                        return;
                    }
                }
                else {
                    mView.MessageAndClose(MainModel.NativeTerms.errorNetworkError, 2f);
                    return;
                }
                
                // Measured from the TakeTime stamped in Confirm.
                double answerSeconds = (DateTime.UtcNow - data.TakeTime).TotalSeconds;
                bool NeedToConfirm = !mGame.AbuseCancel;
                if (MainModel.Config.IsCancelDisabled(mGame.GameName))
                {
                    NeedToConfirm = false;
                }
                // Example: with PositionNoCancelTime 5 and an answer that took 7 seconds, the
                // position is approved at once and no cancel window opens. The same happens
                // whenever cancelling is off for this game.
                if (!NeedToConfirm || answerSeconds > MainModel.Config.PositionNoCancelTime)
                {
                    if (OnPositionFinallyApproved != null)
                    {
                        OnPositionFinallyApproved(this, new TakePositionEventArgs(mData));
                    }
                    mView.MessageAndClose(MainModel.NativeTerms.successfulOperation, 0.5f);
                }
                else
                {
                    // The config value is scaled by 1000, so 3 becomes 3000. The view sees it
                    // through CancelTime, and the scheduler uses it as the delay before Done.
                    int CountdownTime = MainModel.Config.ConfirmationCountDownTime * 1000;
                    data.CancelTime = CountdownTime;
                    ((ICancelConfirmationView)mView).EnterCancelMode(mData);
                    MainModel.SchedualAction(CountdownTime, Done, mData);
                    if(OnPositionTaken != null)
                    {
                        OnPositionTaken(this, new TakePositionEventArgs(mData));
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the countdown ends. The identity check drops a callback left over from an
        /// earlier request. mData is cleared in every case that passes, so later results are
        /// ignored.
        /// </summary>
        void Done(object data)
        {
            if (!Object.ReferenceEquals(data, mData))
            {
                return;
            }
            if (!mOperationCancelled)
            {
                if (OnPositionFinallyApproved != null)
                {
                    OnPositionFinallyApproved(this, new TakePositionEventArgs(mData));
                }
                mView.MessageAndClose(MainModel.NativeTerms.successfulOperation, 0.5f);
            }
            mData = null;
        }

        /// <summary>
        /// Needs mData and mGame from StartTakePosition. TakeTime is stamped here so
        /// OnPositionResult can measure how long the answer took.
        /// </summary>
        public override void Confirm()
        {
            mView.EnterProcessingMode(MainModel.NativeTerms.processing);
            mData.TakeTime = DateTime.UtcNow;
            mGame.TakePosition(mData, this);
        }

        /// <summary>
        /// Clearing mData turns any later result or scheduled Done for this request into a no-op.
        /// </summary>
        public override void Cancel()
        {
            mData = null;
            mView.Close();
        }

        public override void OperationCancelled()
        {
            // The flag is set before mData is cleared, and Done also finds mData no longer
            // matching, so no final approval fires.
            mOperationCancelled = true;
            mGame.CancelPosition(mData, this);
            mData = null;
            mView.MessageAndClose(MainModel.NativeTerms.canceled, 2f);
        }
    }
}
