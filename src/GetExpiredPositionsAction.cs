using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Fetches one page of the customer's expired positions of one game, optionally from one day on
	/// and for one asset. The action itself is the handle the caller matches the reply with.
	/// </summary>
	public class GetExpiredPositionsAction : ExpiredPageActionBase
	{
		private string mGameId;
		private Action<ExpiredPositionsEventsArgs> mCallback;

		public GetExpiredPositionsAction(string gameId, int from, int limit, DateTime? date, int? assetId, Action<ExpiredPositionsEventsArgs> callback, IPlatformConnection connection)
			: base(from, limit, date, assetId, connection)
		{
			mGameId = gameId;
			mCallback = callback;
		}

		protected override bool IsDerivedValid
		{
			get { return mGameId != null && base.IsDerivedValid; }
		}

		public override string PlatformName
		{
			get { return mGameId; }
		}

		public override string ActionName
		{
			get { return "ExpiredPositions"; }
		}

		public override bool FillPostForm(HttpEnabledConnection.PlatformRequest form, IPlatformConnection connection)
		{
			form.AddField("productName", mGameId);
			return base.FillPostForm(form, connection);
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
