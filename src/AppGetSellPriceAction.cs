using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks the server what it pays now for an open position; the quote is valid for a few
	/// seconds. The callback gets the quote, or null and the error text.
	/// </summary>
	public class AppGetSellPriceAction : PositionOperationActionBase
	{
		private Action<AppBinaryBMOGetPriceResponse, string> mCallback;

		public AppGetSellPriceAction(AppPlatformPositionBase position, Action<AppBinaryBMOGetPriceResponse, string> callback, IPlatformConnection connection)
			: base(position, null, connection)
		{
			mCallback = callback;
		}

		public override string ActionName
		{
			get { return "GetSellPrice"; }
		}

		public override IJsonParsable CreateResponseObject()
		{
			return new AppBinaryBMOGetPriceResponse();
		}

		/// <summary>
		/// A reply without a price counts as a failure; a quote changes nothing, so nothing is reloaded.
		/// </summary>
		public override bool ProccessResponse(object result, string errors)
		{
			AppBinaryBMOGetPriceResponse price = errors == null ? result as AppBinaryBMOGetPriceResponse : null;
			if (errors == null && (price == null || !price.price.HasValue))
			{
				errors = HttpEnabledConnection.OperationFailed;
				price = null;
			}
			if (mCallback != null)
				mCallback(price, errors);
			return errors == null;
		}
	}
}
