namespace AssemblyCSharp
{
	/// <summary>
	/// Rolls an open position over to a later expiry: the dialog lists the later options, the
	/// user picks one and approves, and the rollover is sent.
	/// </summary>
	public class AppSimpleRolloverModel : AppInnerModelBase
	{
		private IDataView<RolloverDialogData> mView;
		private IDataViewInput mInput;
		private RolloverDialogData mData;
		private AppPlatformOptionBase mOption;
		private object mRequest;

		public AppSimpleRolloverModel(AppMainModel mainModel, IDataView<RolloverDialogData> view, IDataViewInput input) : base(mainModel)
		{
			mView = view;
			mInput = input;
			mInput.Approve += Approve;
			mInput.Cancel += Cancel;
			GUIRolloverDialog dialog = input as GUIRolloverDialog;
			if (dialog != null)
			{
				dialog.OptionSelect += OptionSelect;
			}
		}

		/// <summary>
		/// Opens the dialog for the position; positions whose game cannot roll over are ignored.
		/// </summary>
		public void StartRollover(RolloverDialogData data)
		{
			if (data == null || data.Position == null || !(MainModel.GetGameLogic(data.Position.GameId) is AppBinaryGame))
			{
				return;
			}
			mData = data;
			mOption = null;
			mRequest = null;
			mView.Open();
			mView.EnterDataMode(data);
		}

		private void OptionSelect(AppPlatformOptionBase option)
		{
			mOption = option;
		}

		/// <summary>
		/// Without a chosen later expiry nothing is sent.
		/// </summary>
		private void Approve()
		{
			if (mData == null || mOption == null)
			{
				return;
			}
			AppBinaryGame game = MainModel.GetGameLogic(mData.Position.GameId) as AppBinaryGame;
			if (game == null)
			{
				return;
			}
			object request = new object();
			mRequest = request;
			mView.EnterProcessingMode(MainModel.NativeTerms.processing);
			game.Rollover(mData.Position, mOption, errors =>
			{
				if (request != mRequest)
				{
					return;
				}
				mRequest = null;
				CloseWithOutcome(mView, errors);
			});
		}

		private void Cancel()
		{
			mData = null;
			mOption = null;
			mRequest = null;
		}
	}
}
