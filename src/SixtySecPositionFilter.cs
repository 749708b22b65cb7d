using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The open sixty-second positions: those the customer data lists under each rule, newest
	/// first; a position is open until its endDate.
	/// </summary>
	public class SixtySecPositionFilter : PositionFilterBase
	{
		private string mGameId;
		private IPlatformConnection mConnection;
		private List<AppPlatformPositionBase> mPositions = new List<AppPlatformPositionBase>();

		public SixtySecPositionFilter(string gameId, IPlatformConnection connection) : base()
		{
			this.mGameId = gameId;
			this.mConnection = connection;
		}

		public override IEnumerable<AppPlatformPositionBase> InternalPositions
		{
			get { return mPositions; }
		}

		public override void Clear()
		{
			ClearCache();
			mPositions.Clear();
		}

		public override string PositionID(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			// A position of another kind, or one without an id, has no ID.
			if (sixty == null || !sixty.id.HasValue)
			{
				return null;
			}
			return sixty.PositionIdString;
		}

		/// <summary>
		/// Keeps the valid positions of every rule; invalid ones are dropped.
		/// </summary>
		public override void FilterPositions(IPlatformConnection connection, AppPlatformData platform, AppPlatformCustomerData data)
		{
			// The list is emptied before the null checks, so missing customer data leaves no
			// positions rather than the previous ones.
			mPositions.Clear();
			if (data != null && data.data != null && data.data.sixtySecondsPositions != null)
			{
				foreach (App60SecPositionData rule in data.data.sixtySecondsPositions)
				{
					if (rule == null || rule.positions == null)
					{
						continue;
					}
					foreach (App60SecPlatformPosition position in rule.positions)
					{
						if (position == null || !position.IsValid())
						{
							continue;
						}
						// The game id is set on the position object taken from the customer data.
						position.GameId = mGameId;
						mPositions.Add(position);
					}
				}
				// The filter itself is the comparer, so the list ends up newest first.
				mPositions.Sort(this);
			}
		}

		public override bool IsPositionExpired(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			if (sixty == null || !sixty.endDate.HasValue)
			{
				// A position of another kind, or one without an endDate, counts as expired.
				return true;
			}
			// A position counts as expired at the very instant of its endDate.
			return mConnection.Time.UtcNow >= sixty.endDate.Value;
		}

		/// <summary>
		/// Newest start first.
		/// </summary>
		protected override int PositionComparison(AppPlatformPositionBase a, AppPlatformPositionBase b)
		{
			// Comparing b to a reverses the order, so the later taken time sorts first.
			return b.GetTakenTime().CompareTo(a.GetTakenTime());
		}
	}
}
