/*
 * Keeps the binary positions of one game whose options a platform connection can resolve, ordered
 * newest first, and decides whether each position's option is still live. FilterPositions rebuilds
 * the list from customer data and sorts it, InternalPositions exposes that list, and Clear empties
 * it together with the base class cache.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class BinaryPositionFilter : PositionFilterBase
	{
		/// <summary>
		/// Game id sent with every option lookup, both when filtering and when checking expiry.
		/// </summary>
		private string mGameId;
		private IPlatformConnection mConnection;
		private List<AppPlatformPositionBase> mPositions = new List<AppPlatformPositionBase>();

		public BinaryPositionFilter(string gameId, IPlatformConnection connection) : base()
		{
			this.mGameId = gameId;
			this.mConnection = connection;
		}

		public override IEnumerable<AppPlatformPositionBase> InternalPositions
		{
			get
			{
				return this.mPositions;
			}
		}

		public override void Clear()
		{
			this.ClearCache();
			this.mPositions.Clear();
		}

		/// <summary>
		/// Returns the numeric id as a string, or null when the position is not binary or has no
		/// id.
		/// </summary>
		public override string PositionID(AppPlatformPositionBase position)
		{
			AppBinaryPlatformPosition appBinaryPlatformPosition = position as AppBinaryPlatformPosition;
			if (appBinaryPlatformPosition == null || !appBinaryPlatformPosition.id.HasValue)
			{
				return null;
			}
			return appBinaryPlatformPosition.id.Value.ToString();
		}

		public override void FilterPositions(IPlatformConnection connection, AppPlatformData platform, AppPlatformCustomerData data)
		{
			// The list is emptied first, so null or incomplete customer data leaves no positions
			// rather than stale ones.
			this.mPositions.Clear();
			if (data == null || data.data == null || data.data.binaryPositions == null)
			{
				return;
			}
			foreach (AppBinaryPlatformPosition current in data.data.binaryPositions)
			{
				if (current == null)
				{
					continue;
				}
				// Positions lacking a timestamp, id or option id are logged and dropped, so every
				// position that reaches the sort has a timestamp.
				if (!current.dateTimestamp.HasValue || !current.id.HasValue || !current.optionId.HasValue)
				{
					if (current.id.HasValue)
					{
						GameLogger.ErrorLog("missing arguments on position " + current.id.Value);
					}
					else
					{
						GameLogger.ErrorLog("missing arguments on a position with no id");
					}
				}
				else
				{
					// Only positions whose option the passed-in connection resolves for this game
					// are kept; the stored connection is not used here.
					AppPlatformBinaryOption option = (AppPlatformBinaryOption)connection.GetOptionByOptionId(mGameId, current.optionId.Value.ToString());
					if (option != null)
					{
						this.mPositions.Add(current);
					}
				}
			}
			// Passes this filter itself as the comparer for the sort.
			this.mPositions.Sort(this);
		}

		/// <summary>
		/// Orders by timestamp, newest first: with a at 100 and b at 200 the result is 100, so a
		/// sorts after b. A missing timestamp on b puts a first, and a missing one on a puts a
		/// last.
		/// </summary>
		protected override int PositionComparison(AppPlatformPositionBase a, AppPlatformPositionBase b)
		{
			if (!((AppBinaryPlatformPosition)b).dateTimestamp.HasValue)
			{
				GameLogger.ErrorLog("null start date time stamp at binary position filter");
				return -1;
			}
			if (!((AppBinaryPlatformPosition)a).dateTimestamp.HasValue)
			{
				GameLogger.ErrorLog("null start date time stamp at binary position filter");
				return 1;
			}
			return (int)(((AppBinaryPlatformPosition)b).dateTimestamp.Value - ((AppBinaryPlatformPosition)a).dateTimestamp.Value);
		}

		/// <summary>
		/// Non-binary positions and options the stored connection cannot find count as expired.
		/// </summary>
		public override bool IsPositionExpired(AppPlatformPositionBase position)
		{
			AppBinaryPlatformPosition appBinaryPlatformPosition = position as AppBinaryPlatformPosition;
			if (appBinaryPlatformPosition == null)
			{
				return true;
			}
			AppPlatformBinaryOption appPlatformBinaryOption = this.mConnection.GetOptionByOptionId(this.mGameId, appBinaryPlatformPosition.optionId.Value.ToString()) as AppPlatformBinaryOption;
			if (appPlatformBinaryOption == null)
			{
				return true;
			}
			
			try {
				// A negative start timestamp is treated as no start bound, so the option is live
				// until its end time; otherwise the current UTC time must lie strictly between
				// start and end.
				if (appPlatformBinaryOption.startDateTimestamp.Value < 0L)
				{
					if (this.mConnection.Time.UtcNow < GameCommon.UnixTimeStampToDateTime(appPlatformBinaryOption.endDateTimestamp.Value))
					{
						return false;
					}
				}
				else if (GameCommon.UnixTimeStampToDateTime(appPlatformBinaryOption.startDateTimestamp.Value) < this.mConnection.Time.UtcNow && this.mConnection.Time.UtcNow < GameCommon.UnixTimeStampToDateTime(appPlatformBinaryOption.endDateTimestamp.Value))
				{
					return false;
				}
			}
			catch {
				
					// Any exception in the timestamp checks, such as a missing start or end value,
					// is logged with the option id and reported as not expired.
					GameLogger.ErrorLog(appPlatformBinaryOption.id.Value);
				return false;
			}
			// Reached when the current time falls outside the option's live window.
			return true;
		}
	}
}
