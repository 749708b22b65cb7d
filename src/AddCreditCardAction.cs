using System;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// Stores a new card and deposits with it. On failure Errors is always an object (empty for a
	/// message-only failure), as the add-card form indexes it; on success it is null.
	/// </summary>
	public class AddCreditCardAction : BankingActionBase<AppAddCreditCardRequestData>
	{
		public AddCreditCardAction(AppAddCreditCardRequestData request, Action<AppAddCreditCardRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string ActionName
		{
			get { return "AddCreditCard"; }
		}

		protected override void ApplyResponse(AppPlatformActionResponse response, string errors)
		{
			JsonData fieldErrors = null;
			if (errors != null)
			{
				fieldErrors = response != null ? response.StructuredErrors : null;
				if (fieldErrors == null || !fieldErrors.IsObject)
				{
					fieldErrors = new JsonData();
					fieldErrors.SetJsonType(JsonType.Object);
				}
			}
			Request.SetReply(errors != null, MessageOf(response, errors), fieldErrors);
		}
	}
}
