namespace AssemblyCSharp
{
	/// <summary>
	/// Sells an open position early: asks the server's price, shows it while it is valid, offers a
	/// reload once it has expired, and sends the sale at that price on approval.
	/// </summary>
	public class AppSimpleSellModel : AppInnerModelBase
	{
		private IDataView<SellDialogModelData> mView;
		private IDataViewInput mInput;
		private AppPlatformPositionBase mPosition;
		private AppBinaryGame mGame;
		private SellDialogModelData mData;
		private object mRequest;

		public AppSimpleSellModel(AppMainModel mainModel, IDataView<SellDialogModelData> view, IDataViewInput input) : base(mainModel)
		{
			mView = view;
			mInput = input;
			mInput.Approve += Approve;
			mInput.Cancel += Cancel;
			GUISellDialog dialog = view as GUISellDialog;
			if (dialog != null)
			{
				dialog.Reload += Reload;
			}
		}

		/// <summary>
		/// Opens the dialog for the position and asks its price. Positions of games without early
		/// close are ignored.
		/// </summary>
		public void StartSell(AppPlatformPositionBase position)
		{
			if (position == null)
			{
				return;
			}
			mGame = MainModel.GetGameLogic(position.GameId) as AppBinaryGame;
			if (mGame == null)
			{
				return;
			}
			mPosition = position;
			mData = null;
			mView.Open();
			RequestPrice();
		}

		/// <summary>
		/// A reply for an earlier request (the dialog was closed or reloaded since) is ignored. The
		/// price stays offered for its validFor seconds.
		/// </summary>
		private void RequestPrice()
		{
			object request = new object();
			mRequest = request;
			mView.EnterProcessingMode(MainModel.NativeTerms.processing);
			mGame.RequestSellPrice(mPosition, (price, errors) =>
			{
				if (request != mRequest)
				{
					return;
				}
				if (errors != null || price == null || !price.price.HasValue)
				{
					mView.MessageAndClose(string.IsNullOrEmpty(errors) ? MainModel.NativeTerms.errorNetworkError : errors, 2f);
					return;
				}
				mData = new SellDialogModelData(mPosition, price);
				mView.EnterDataMode(mData);
				MainModel.SchedualAction(price.validFor.GetValueOrDefault() * 1000, PriceExpired, mData);
			});
		}

		/// <summary>
		/// The offered price ran out before the user approved: offer a reload.
		/// </summary>
		private void PriceExpired(object data)
		{
			if (data == null || data != mData)
			{
				return;
			}
			mData = null;
			GUISellDialog dialog = mView as GUISellDialog;
			if (dialog != null)
			{
				dialog.EnterReloadMode(MainModel.NativeTermsDownload.sellConfirmationPopupDescription);
			}
		}

		private void Reload()
		{
			if (mGame == null || mPosition == null)
			{
				return;
			}
			RequestPrice();
		}

		/// <summary>
		/// Sends the sale at the offered price; an expired price offers the reload instead.
		/// </summary>
		private void Approve()
		{
			if (mData == null)
			{
				return;
			}
			AppBinaryBMOGetPriceResponse price = (AppBinaryBMOGetPriceResponse)mData.Price;
			if (price.SecondsLeft(System.DateTime.UtcNow) <= 0)
			{
				PriceExpired(mData);
				return;
			}
			mData = null;
			object request = new object();
			mRequest = request;
			mView.EnterProcessingMode(MainModel.NativeTerms.processing);
			mGame.Sell(mPosition, price.price.Value, errors =>
			{
				if (request != mRequest)
				{
					return;
				}
				mRequest = null;
				CloseWithOutcome(mView, errors);
			});
		}

		/// <summary>
		/// The dialog closed itself; pending replies and the price are dropped.
		/// </summary>
		private void Cancel()
		{
			mData = null;
			mRequest = null;
		}
	}
}
