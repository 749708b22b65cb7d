using System;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches one page of the customer's expired positions of one game, optionally from one day on
	/// and for one asset. The action itself is the handle the caller matches the reply with.
	/// </summary>
	public class GetExpiredPositionsAction : TakePlatformActionBase
	{
		private string mGameId;
		private int mFrom;
		private int mLimit;
		private DateTime? mDate;
		private int? mAssetId;
		private Action<ExpiredPositionsEventsArgs> mCallback;

		public GetExpiredPositionsAction(string gameId, int from, int limit, DateTime? date, int? assetId, Action<ExpiredPositionsEventsArgs> callback, IPlatformConnection connection)
			: base(connection)
		{
			mGameId = gameId;
			mFrom = from;
			mLimit = limit;
			mDate = date;
			mAssetId = assetId;
			mCallback = callback;
		}

		protected override bool IsDerivedValid
		{
			get { return mGameId != null && mFrom >= 0 && mLimit > 0; }
		}

		public override string PlatformName
		{
			get { return mGameId; }
		}

		public override string ActionName
		{
			get { return "ExpiredPositions"; }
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
			form.AddField("productName", mGameId);
			form.AddField("from", mFrom);
			form.AddField("limit", mLimit);
			if (mDate.HasValue)
				form.AddField("date", mDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			if (mAssetId.HasValue)
				form.AddField("assetId", mAssetId.Value);
			return true;
		}

		public override IJsonParsable CreateResponseObject()
		{
			return new AppExpiredPositionsObject();
		}

		public override bool ProccessResponse(object result, string errors)
		{
			AppExpiredPositionsObject positions = errors == null ? result as AppExpiredPositionsObject : null;
			if (mCallback != null)
				mCallback(new ExpiredPositionsEventsArgs(this, mGameId, errors, positions));
			return errors == null;
		}
	}
}
