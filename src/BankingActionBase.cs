using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A banking form: it changes the customer's account, so after its success the customer data
	/// (balance, cards) is reloaded before the callback.
	/// </summary>
	public abstract class BankingActionBase<TRequest> : FormRequestActionBase<TRequest> where TRequest : class, IFormRequest
	{
		protected BankingActionBase(TRequest request, Action<TRequest> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		protected override bool RefreshesCustomerData
		{
			get { return true; }
		}
	}
}
