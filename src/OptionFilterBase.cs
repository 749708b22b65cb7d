using System;
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
	/// <summary>
	/// The options (or rules) of one game as the platform data lists them: by id, the ones open
	/// for an asset now, and the assets that can be traded now.
	/// </summary>
	public abstract class OptionFilterBase
	{
		/// <summary>
		/// An option this close to its end is no longer offered; the top views reload their lists
		/// one second before the soonest end, and must not get that option back.
		/// </summary>
		protected static readonly TimeSpan EndMargin = TimeSpan.FromSeconds(1);

		protected OptionFilterBase(IPlatformConnection connection)
		{
			this.mConnection = connection;
		}

		protected IPlatformConnection mConnection { get; private set; }

		/// <summary>
		/// Every option of this game in the current platform data, expired ones included, each
		/// tagged with the game's id.
		/// </summary>
		protected abstract IEnumerable<AppPlatformOptionBase> GameOptions();

		/// <summary>
		/// True while positions can be taken on the option at the given UTC time: by default until
		/// one second before its end.
		/// </summary>
		protected virtual bool IsOptionOpen(AppPlatformOptionBase option, DateTime utcNow)
		{
			return utcNow < OptionEnd(option) - EndMargin;
		}

		/// <summary>
		/// The options of a platform data list (null without data) that pass the check, tagged with
		/// the game's id.
		/// </summary>
		protected IEnumerable<AppPlatformOptionBase> Tagged<T>(Func<AppPlatformInnerData, T[]> list, Func<T, bool> valid) where T : AppPlatformOptionBase
		{
			AppPlatformData data = PlatformData;
			T[] options = data == null || data.data == null ? null : list(data.data);
			foreach (T option in options ?? new T[0])
			{
				if (option != null && valid(option))
				{
					option.GameId = GameId;
					yield return option;
				}
			}
		}

		/// <summary>
		/// The option's end, used to order an asset's options soonest first.
		/// </summary>
		protected abstract DateTime OptionEnd(AppPlatformOptionBase option);

		/// <summary>
		/// The game's id that the options are tagged with.
		/// </summary>
		public string GameId { get; set; }

		protected AppPlatformData PlatformData
		{
			get
			{
				if (mConnection == null)
				{
					return null;
				}
				return mConnection.PlatformData;
			}
		}

		protected DateTime UtcNow
		{
			get { return mConnection.Time.UtcNow; }
		}

		public bool HasData
		{
			get
			{
				AppPlatformData data = PlatformData;
				return data != null && data.data != null;
			}
		}

		/// <summary>
		/// Any option of this game with the given id, open or not; null when unknown.
		/// </summary>
		public AppPlatformOptionBase OptionById(string optionId)
		{
			if (optionId == null)
			{
				return null;
			}
			foreach (AppPlatformOptionBase option in GameOptions())
			{
				if (option.GetId() == optionId)
				{
					return option;
				}
			}
			return null;
		}

		/// <summary>
		/// The ids of the assets this game has options on, open or not.
		/// </summary>
		public IEnumerable<int> AssetIdsWithOptions()
		{
			HashSet<int> ids = new HashSet<int>();
			foreach (AppPlatformOptionBase option in GameOptions())
			{
				int? assetId = option.assetId;
				if (assetId.HasValue)
				{
					ids.Add(assetId.Value);
				}
			}
			return ids;
		}

		/// <summary>
		/// The assets, in the platform's order, whose market is open now and that have at least one
		/// open option of this game.
		/// </summary>
		public IEnumerable<AppPlatformAssetData> TradableAssets()
		{
			AppPlatformData data = PlatformData;
			if (data == null || data.data == null || data.data.assets == null)
			{
				yield break;
			}
			DateTime now = UtcNow;
			HashSet<int> withOptions = new HashSet<int>();
			foreach (AppPlatformOptionBase option in GameOptions())
			{
				int? assetId = option.assetId;
				if (assetId.HasValue && IsOptionOpen(option, now))
				{
					withOptions.Add(assetId.Value);
				}
			}
			foreach (AppPlatformAssetData asset in data.data.assets)
			{
				if (asset == null || !asset.id.HasValue)
				{
					continue;
				}
				if (!withOptions.Contains(asset.id.Value))
				{
					continue;
				}
				if (!IsMarketOpen(mConnection, asset.id.Value, now))
				{
					continue;
				}
				yield return asset;
			}
		}

		/// <summary>
		/// The open options of the asset, soonest end first; none while its market is closed.
		/// </summary>
		public IEnumerable<AppPlatformOptionBase> AssetAvailableOptions(int assetId)
		{
			DateTime now = UtcNow;
			List<AppPlatformOptionBase> options = new List<AppPlatformOptionBase>();
			if (!IsMarketOpen(mConnection, assetId, now))
			{
				return options;
			}
			foreach (AppPlatformOptionBase option in GameOptions())
			{
				int? optionAsset = option.assetId;
				if (optionAsset.HasValue && optionAsset.Value == assetId && IsOptionOpen(option, now))
				{
					options.Add(option);
				}
			}
			// A stable sort keeps the platform's order among options ending together.
			return options.OrderBy(o => OptionEnd(o)).ToList();
		}

		/// <summary>
		/// The asset trades when one of its trading sessions covers the time; an asset without
		/// sessions does not trade.
		/// </summary>
		internal static bool IsMarketOpen(IPlatformConnection connection, int assetId, DateTime utcNow)
		{
			AppPlatformAssetEntry entry = connection.GetAssetDataById(assetId);
			if (entry == null || entry.TradingTime == null)
			{
				return false;
			}
			foreach (AppPlatformTradingTime time in entry.TradingTime)
			{
				if (time != null && time.IsTradingAt(utcNow))
				{
					return true;
				}
			}
			return false;
		}
	}
}
