using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Removes a stored card. The customer data is reloaded before the callback, so the card list
	/// no longer holds it.
	/// </summary>
	public class DeleteCreditCardAction : BankingActionBase<AppDeleteCreditCardRequestData>
	{
		public DeleteCreditCardAction(AppDeleteCreditCardRequestData request, Action<AppDeleteCreditCardRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "DeleteCreditCard"; }
		}
	}
}
