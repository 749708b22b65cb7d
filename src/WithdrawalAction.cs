using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks for a withdrawal of the amount; the amount's field errors go into FieldErrors.
	/// </summary>
	public class WithdrawalAction : BankingActionBase<AppWithdrawalRequestData>
	{
		public WithdrawalAction(AppWithdrawalRequestData request, Action<AppWithdrawalRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "Withdrawal"; }
		}
	}
}
