
/*
 * Runs the double-up dialog. StartDoubleUp finds the game logic for the position and checks that
 * it supports IDoubleup and allows this position at the current rate; only then does the view
 * open. Approve sends a request and shows a processing state. The callback closes the dialog with
 * an error or success message, and any request other than the latest is ignored.
 */
namespace AssemblyCSharp
{
    public class SimpleDoubleUpModel : AppInnerModelBase
    {
        private IDataView<DoubleUpDialogData> mView;
        private IDataViewInput mInput;
        private DoubleUpDialogData mData;
        private AppDoubleUpRequest mRequest;
        private IDoubleup mDoubleUp;
        private GameLogicBase mLogic;
        public SimpleDoubleUpModel(AppMainModel mainModel, IDataView<DoubleUpDialogData> view, IDataViewInput input) : base(mainModel)
        {
            mView = view;
            mInput = input;
            mInput.Approve += Approve;
            mInput.Cancel += Cancel;
        }

        /// <summary>
        /// Keeps mLogic and mDoubleUp either both set or both null. A missing position data, an
        /// unknown game, or logic without IDoubleup all leave both null.
        /// </summary>
        private void ResolveDoubleUp()
        {
            if (mData == null)
            {
                mDoubleUp = null;
                mLogic = null;
                return;
            }
            // Assumes mData.Position is not null.
            mLogic = MainModel.GetGameLogic(mData.Position.GameId);
            if (mLogic == null)
            {
                mDoubleUp = null;
                return;
            }
            mDoubleUp = mLogic as IDoubleup;
            if (mDoubleUp == null)
            {
                mLogic = null;
                return;
            }
        }

        private void DoubleUpCallback(AppDoubleUpRequest request)
        {
            // Drops callbacks for an earlier request, which includes any request made before
            // StartDoubleUp reset mRequest.
            if(request != mRequest)
            {
                return;
            }
            if (mRequest.Errors != null)
            {
                mView.MessageAndClose(mRequest.Errors, 2f);
            }
            else
            {
                mView.MessageAndClose(MainModel.NativeTerms.successfulOperation, 0.5f);
            }
        }

        /// <summary>
        /// When no double-up logic was resolved, this does nothing and the dialog stays open.
        /// </summary>
        private void Approve()
        {
            if (mDoubleUp != null)
            {
                mRequest = new AppDoubleUpRequest(mData.Position);
                mDoubleUp.DoubleUp(mRequest, DoubleUpCallback);
                mView.EnterProcessingMode(MainModel.NativeTerms.processing);
            }
        }

        private void Cancel()
        {
            mView.Close();
        }

        /// <summary>
        /// mRequest is reset first so a pending callback from an earlier dialog is ignored. Null
        /// data returns quietly: mDoubleUp ends up null, and the check stops before data.Position
        /// is read. When double-up is not allowed, the view is never opened.
        /// </summary>
        public void StartDoubleUp(DoubleUpDialogData data)
        {
            mRequest = null;
            mData = data;
            ResolveDoubleUp();
            if (mDoubleUp == null || !mDoubleUp.CanDoubleUp(data.Position, data.CurrentRate))
            {
                return;
            }
            mView.Open();
            mView.EnterDataMode(data);
        }

        public override void InnerInitialize()
        {
            
        }
    }
}
