using System;
using System.Collections.Generic;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// Stores a new card and deposits with it. On failure Errors is always an object (empty for a
	/// message-only failure), as the add-card form indexes it; on success it is null.
	/// </summary>
	public class AddCreditCardAction : PlatformRequestActionBase<AppAddCreditCardRequestData>
	{
		public AddCreditCardAction(AppAddCreditCardRequestData request, Action<AppAddCreditCardRequestData> callback, IPlatformConnection connection)
			: base(request, callback, connection)
		{
		}

		public override string PlatformName
		{
			get { return "banking"; }
		}

		public override string ActionName
		{
			get { return "AddCreditCard"; }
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
			Request.HasError = errors != null;
			Request.Message = MessageOf(response, errors);
			if (errors == null)
			{
				Request.Errors = null;
				return;
			}
			JsonData fieldErrors = response != null ? response.StructuredErrors : null;
			if (fieldErrors == null || !fieldErrors.IsObject)
			{
				fieldErrors = new JsonData();
				fieldErrors.SetJsonType(JsonType.Object);
			}
			Request.Errors = fieldErrors;
		}
	}
}
