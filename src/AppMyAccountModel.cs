using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The customer's account requests: password, personal details, cards, deposits and
	/// withdrawals. Each request object is sent by its action and handed back, filled with the
	/// server's answer, to the caller's callback.
	/// </summary>
	public class AppMyAccountModel : AppInnerModelBase
	{
		private IViewBase mPasswordChangeView;

		public AppMyAccountModel(AppMainModel mainModel, IViewBase passwordChangeView) : base(mainModel)
		{
			mPasswordChangeView = passwordChangeView;
		}

		/// <summary>
		/// Raised whenever the customer data may hold a changed card list (reload, login, logout).
		/// </summary>
		public event Action CreditCardDataRefresh;

		public override void InnerInitialize()
		{
			MainModel.Connection.OnPositionDataRefresh += (sender, e) => RaiseCreditCardDataRefresh();
			MainModel.Connection.OnLoggedIn += (sender, e) => RaiseCreditCardDataRefresh();
			MainModel.Connection.OnLoggedOut += (sender, e) => RaiseCreditCardDataRefresh();
		}

		private void RaiseCreditCardDataRefresh()
		{
			if (CreditCardDataRefresh != null)
			{
				CreditCardDataRefresh();
			}
		}

		/// <summary>
		/// Opens the change-password dialog.
		/// </summary>
		public void StartChangePasswordFlow()
		{
			if (mPasswordChangeView != null)
			{
				mPasswordChangeView.Open();
			}
		}

		public void ChangePassword(AppChangePasswordRequestData request, Action<AppChangePasswordRequestData> callback)
		{
			MainModel.Connection.TakeAction(new ChangePasswordAction(request, callback, MainModel.Connection));
		}

		public void AddCreditRequest(AppAddCreditCardRequestData request, Action<AppAddCreditCardRequestData> callback)
		{
			MainModel.Connection.TakeAction(new AddCreditCardAction(request, callback, MainModel.Connection));
		}

		public void DeleteRequest(AppDeleteCreditCardRequestData request, Action<AppDeleteCreditCardRequestData> callback)
		{
			MainModel.Connection.TakeAction(new DeleteCreditCardAction(request, callback, MainModel.Connection));
		}

		public void DepositeRequest(AppDepositeRequestData request, Action<AppDepositeRequestData> callback)
		{
			MainModel.Connection.TakeAction(new DepositeAction(request, callback, MainModel.Connection));
		}

		public void WithdrawlRequest(AppWithdrawalRequestData request, Action<AppWithdrawalRequestData> callback)
		{
			MainModel.Connection.TakeAction(new WithdrawalAction(request, callback, MainModel.Connection));
		}

		public void UpdatePersonalDetails(AppCustomerDetailsDataRequest request, Action<AppCustomerDetailsDataRequest> callback)
		{
			MainModel.Connection.TakeAction(new UpdateCustomerDetailsAction(request, callback, MainModel.Connection));
		}
	}
}
