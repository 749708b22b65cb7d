using System;
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
	/// <summary>
	/// The open positions of one game: those of the customer data (InternalPositions) plus the
	/// positions just taken, cached until the customer data lists them. It orders positions as its
	/// own comparer (PositionComparison).
	/// </summary>
	public abstract class PositionFilterBase : IComparer<AppPlatformPositionBase>
	{
		private List<AppPlatformPositionBase> mCache = new List<AppPlatformPositionBase>();

		protected PositionFilterBase()
		{
		}

		/// <summary>
		/// The game whose positions these are; every open position is tagged with it.
		/// </summary>
		public string GameId { get; set; }

		/// <summary>
		/// The positions the last FilterPositions kept from the customer data.
		/// </summary>
		public virtual IEnumerable<AppPlatformPositionBase> InternalPositions
		{
			get { return new AppPlatformPositionBase[0]; }
		}

		/// <summary>
		/// Customer-data positions and cached ones not yet listed there (matched by PositionID),
		/// minus the expired, in PositionComparison order.
		/// </summary>
		public IEnumerable<AppPlatformPositionBase> OpenPositions
		{
			get
			{
				List<AppPlatformPositionBase> open = new List<AppPlatformPositionBase>();
				HashSet<string> ids = new HashSet<string>();
				foreach (AppPlatformPositionBase position in InternalPositions)
				{
					if (position == null || IsPositionExpired(position))
					{
						continue;
					}
					string id = PositionID(position);
					if (id != null)
					{
						ids.Add(id);
					}
					position.GameId = GameId;
					open.Add(position);
				}
				bool cached = false;
				foreach (AppPlatformPositionBase position in mCache)
				{
					string id = PositionID(position);
					if ((id != null && ids.Contains(id)) || IsPositionExpired(position))
					{
						continue;
					}
					position.GameId = GameId;
					open.Add(position);
					cached = true;
				}
				if (cached)
				{
					open.Sort(this);
				}
				return open;
			}
		}

		public virtual void Clear()
		{
			ClearCache();
		}

		public void ClearCache()
		{
			mCache.Clear();
		}

		/// <summary>
		/// Keeps a just-taken position until the customer data lists it; a second position with the
		/// same id replaces the first.
		/// </summary>
		public void AddCachePosition(AppPlatformPositionBase position)
		{
			if (position == null)
			{
				return;
			}
			string id = PositionID(position);
			if (id != null)
			{
				mCache.RemoveAll(p => PositionID(p) == id);
			}
			mCache.Add(position);
		}

		public void RemoveCachePosition(AppPlatformPositionBase position)
		{
			string id = position == null ? null : PositionID(position);
			mCache.RemoveAll(p => p == position || (id != null && PositionID(p) == id));
		}

		/// <summary>
		/// Drops cached positions that the customer data now lists or that have expired, so a
		/// position sold or cancelled later is not brought back by the cache.
		/// </summary>
		public void PruneCache()
		{
			HashSet<string> ids = new HashSet<string>();
			foreach (AppPlatformPositionBase position in InternalPositions)
			{
				string id = position == null ? null : PositionID(position);
				if (id != null)
				{
					ids.Add(id);
				}
			}
			mCache.RemoveAll(p => IsPositionExpired(p) || (PositionID(p) != null && ids.Contains(PositionID(p))));
		}

		/// <summary>
		/// The id positions are matched by; null when the position has none.
		/// </summary>
		public virtual string PositionID(AppPlatformPositionBase position)
		{
			return null;
		}

		/// <summary>
		/// Rebuilds InternalPositions from the customer data.
		/// </summary>
		public virtual void FilterPositions(IPlatformConnection connection, AppPlatformData platform, AppPlatformCustomerData data)
		{
		}

		public virtual bool IsPositionExpired(AppPlatformPositionBase position)
		{
			return false;
		}

		protected virtual int PositionComparison(AppPlatformPositionBase a, AppPlatformPositionBase b)
		{
			return 0;
		}

		public int Compare(AppPlatformPositionBase a, AppPlatformPositionBase b)
		{
			return PositionComparison(a, b);
		}
	}
}
