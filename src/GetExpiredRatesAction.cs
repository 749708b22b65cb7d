using System;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches one page of expired option rates, optionally for one asset and from one day on. The
	/// action itself is the handle the caller matches the reply with.
	/// </summary>
	public class GetExpiredRatesAction : TakePlatformActionBase
	{
		private int mFrom;
		private int mLimit;
		private int? mAssetId;
		private DateTime? mDate;
		private Action<ExpiredRatesEventArgs> mCallback;

		public GetExpiredRatesAction(int from, int limit, int? assetId, DateTime? date, Action<ExpiredRatesEventArgs> callback, IPlatformConnection connection)
			: base(connection)
		{
			mFrom = from;
			mLimit = limit;
			mAssetId = assetId;
			mDate = date;
			mCallback = callback;
		}

		protected override bool IsDerivedValid
		{
			get { return mFrom >= 0 && mLimit > 0; }
		}

		public override string PlatformName
		{
			get { return "rates"; }
		}

		public override string ActionName
		{
			get { return "ExpiredRates"; }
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
			form.AddField("from", mFrom);
			form.AddField("limit", mLimit);
			if (mAssetId.HasValue)
				form.AddField("assetId", mAssetId.Value);
			if (mDate.HasValue)
				form.AddField("date", mDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			return true;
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
