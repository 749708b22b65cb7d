using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Deposits with a stored card. Field errors (fundId, CVV2/PIN, amount) go into Errors; a message-only
	/// failure leaves Errors null so the form shows Message. The new balance arrives on the streamer.
	/// </summary>
	public class DepositeAction : BankingActionBase<AppDepositeRequestData>
	{
		public DepositeAction(AppDepositeRequestData request, Action<AppDepositeRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "Deposit"; }
		}
	}
}
