using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Removes a stored card. The customer data is reloaded before the callback, so the card list
	/// no longer holds it.
	/// </summary>
	public class DeleteCreditCardAction : PlatformRequestActionBase<AppDeleteCreditCardRequestData>
	{
		public DeleteCreditCardAction(AppDeleteCreditCardRequestData request, Action<AppDeleteCreditCardRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		public override string ActionName
		{
			get { return "DeleteCreditCard"; }
		}

		protected override bool RefreshesCustomerData
		{
			get { return true; }
		}

		protected override IDictionary<string, string> PostFields()
		{
			return Request.GetPostFields();
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			Request.HasErrors = errors != null;
			Request.Message = MessageOf(response, errors);
		}
	}
}
