using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches one page of expired option rates, optionally for one asset and from one day on. The
	/// action itself is the handle the caller matches the reply with.
	/// </summary>
	public class GetExpiredRatesAction : ExpiredPageActionBase
	{
		private Action<ExpiredRatesEventArgs> mCallback;

		public GetExpiredRatesAction(int from, int limit, int? assetId, DateTime? date, Action<ExpiredRatesEventArgs> callback, IPlatformConnection connection)
			: base(from, limit, date, assetId, connection)
		{
			mCallback = callback;
		}

		public override string PlatformName
		{
			get { return "rates"; }
		}

		public override string ActionName
		{
			get { return "ExpiredRates"; }
		}

		public override IJsonParsable CreateResponseObject()
		{
			return new AppExpiredRatesObject();
		}

		public override bool ProccessResponse(object result, string errors)
		{
			AppExpiredRatesObject rates = errors == null ? result as AppExpiredRatesObject : null;
			if (mCallback != null)
				mCallback(new ExpiredRatesEventArgs(this, errors, rates));
			return errors == null;
		}
	}
}
