using System;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches one page (from, limit) of an expired list, optionally from one day on and for one
	/// asset. The action itself is the handle the caller matches the reply with.
	/// </summary>
	public abstract class ExpiredPageActionBase : TakePlatformActionBase
	{
		private int mFrom;
		private int mLimit;
		private DateTime? mDate;
		private int? mAssetId;

		protected ExpiredPageActionBase(int from, int limit, DateTime? date, int? assetId, IPlatformConnection connection)
			: base(connection)
		{
			mFrom = from;
			mLimit = limit;
			mDate = date;
			mAssetId = assetId;
		}

		protected override bool IsDerivedValid
		{
			get { return mFrom >= 0 && mLimit > 0; }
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
			if (mDate.HasValue)
				form.AddField("date", mDate.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			if (mAssetId.HasValue)
				form.AddField("assetId", mAssetId.Value);
			return true;
		}
	}
}
