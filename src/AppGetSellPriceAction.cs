using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Asks the server what it pays now for an open position; the quote is valid for a few
	/// seconds. The callback gets the quote, or null and the error text.
	/// </summary>
	public class AppGetSellPriceAction : TakePlatformActionBase
	{
		private AppPlatformPositionBase mPosition;
		private Action<AppBinaryBMOGetPriceResponse, string> mCallback;

		public AppGetSellPriceAction(AppPlatformPositionBase position, Action<AppBinaryBMOGetPriceResponse, string> callback, IPlatformConnection connection)
			: base(connection)
		{
			mPosition = position;
			mCallback = callback;
		}

		protected override bool IsDerivedValid
		{
			get { return mPosition != null && !string.IsNullOrEmpty(mPosition.GetId()); }
		}

		public override string PlatformName
		{
			get { return mPosition != null ? mPosition.GameId : null; }
		}

		public override string ActionName
		{
			get { return "GetSellPrice"; }
		}

		public override bool ForceSecure
		{
			get { return false; }
		}

		public override string FormatUrl(string baseUrl, string toFormat, IPlatformConnection connection)
		{
			return string.Format(toFormat, baseUrl);
		}

		public override bool FillPostForm(HttpEnabledConnection.PlatformRequest form, IPlatformConnection connection)
		{
			form.AddField("positionId", mPosition.GetId());
			form.AddField("productName", mPosition.GameId ?? string.Empty);
			return true;
		}

		public override IJsonParsable CreateResponseObject()
		{
			return new AppBinaryBMOGetPriceResponse();
		}

		/// <summary>
		/// A reply without a price counts as a failure.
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
