/*
 * Holds a fixed list of transaction-type filters for banking history and forwards history and
 * receipt requests to the connection as actions. The callback given to each request is passed into
 * its action together with the request data.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class AppGameBankingModel : AppInnerModelBase
	{
		private TranscationTypeData[] mTranscationTypes;
		
		public AppGameBankingModel(AppMainModel main) : base(main)
		{
			// The first entry has an empty key, paired with the all-transactions label; the array
			// order is the order TransactionTypes yields.
			mTranscationTypes = new TranscationTypeData[]{
				new TranscationTypeData(MainModel.NativeTermsDownload.AllTransactions,string.Empty),
				new TranscationTypeData(MainModel.NativeTermsDownload.BankingHistoryDeposit,"deposit"),
				new TranscationTypeData(MainModel.NativeTermsDownload.BankingHistoryWithdrawal,"withdrawal"),
			};

		}
				
		#region Inner API
		
		/// <summary>
		/// Nothing to subscribe; all work is done in the constructor and on request.
		/// </summary>
		public override void InnerInitialize()
		{			
		}
		
		#endregion Inner API
		
		#region Public API
				
		public IEnumerable<TranscationTypeData> TransactionTypes { get { return mTranscationTypes; } }
				
		public void RequestBankingHistory(AppTransactionHistoryData data, Action<AppTransactionHistoryData> callback)
		{
			MainModel.Connection.TakeAction(new GetTransactionHistoryAction(data, callback, MainModel.Connection));
		}
		
		public void RequestRecipt(AppTransactionReciptData data, Action<AppTransactionReciptData> callback)
		{
			MainModel.Connection.TakeAction(new GetTransactionReciptAction(MainModel.App, data ,callback, MainModel.Connection));
		}
		
		#endregion Public API
	}
}
