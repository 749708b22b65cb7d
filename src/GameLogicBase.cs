using System;
using System.Collections.Generic;
using System.Globalization;

namespace AssemblyCSharp
{
	/// <summary>
	/// One game (binary, long term, pairs, sixty seconds): its options and open positions as the
	/// connection's data holds them, the requests that take, cancel and list its positions, and
	/// how its positions are shown.
	/// </summary>
	public abstract class GameLogicBase
	{
		protected IPlatformConnection mConnection;

		private AppPlatformData mLastPlatformData;
		private AppPlatformCustomerData mLastCustomerData;

		protected GameLogicBase(AppMainModel mainModel)
		{
			this.MainModel = mainModel;
		}

		public AppMainModel MainModel { get; private set; }

		/// <summary>
		/// The game's id: the top-menu item id, the platform container's name and the productName
		/// sent to the server.
		/// </summary>
		public abstract string GameName { get; }

		/// <summary>
		/// The term key of the game's caption.
		/// </summary>
		public abstract string GetTerm(AppPlatformTerms terms);

		public abstract GUIAbstractPlatformContainer CreatePlatformComponent(PrivotiaApplicationBase app, string name);

		/// <summary>
		/// True when the customer may not cancel a just-taken position of this game. Without a
		/// connection, customer data or customer there is nothing to check against, so cancelling
		/// is not offered.
		/// </summary>
		public virtual bool AbuseCancel
		{
			get
			{
				if (mConnection == null || mConnection.CustomerData == null)
				{
					return true;
				}
				return mConnection.CustomerData.GetSpeicificData() == null;
			}
		}

		/// <summary>
		/// The favourite assets of the user; all games share the main model's.
		/// </summary>
		public AppFavoriteAssetModel FavoriteAssets
		{
			get { return MainModel.MainFavoriteAssetModel; }
		}

		public OptionFilterBase OptionFilter { get; private set; }

		public PositionFilterBase PositionFilter { get; private set; }

		protected abstract OptionFilterBase CreateGameOptionFilter();

		protected abstract PositionFilterBase CreatePositionFilter();

		/// <summary>
		/// Builds the filters on the connection. Called once, before the connection registers the
		/// game.
		/// </summary>
		public void SetConnection(IPlatformConnection connection)
		{
			this.mConnection = connection;
			this.OptionFilter = CreateGameOptionFilter();
			this.OptionFilter.GameId = GameName;
			this.PositionFilter = CreatePositionFilter();
			this.PositionFilter.GameId = GameName;
			this.mLastPlatformData = null;
			this.mLastCustomerData = null;
			// Positions of the previous customer must not stay on screen.
			connection.OnLoggedOut += (sender, e) => this.PositionFilter.Clear();
			// Refiltered before the views, subscribed later, read the positions.
			connection.OnLoggedIn += (sender, e) => Update();
			connection.OnPositionDataRefresh += (sender, e) => Update();
		}

		/// <summary>
		/// Once a frame: refilters the positions whenever the connection holds new platform or
		/// customer data.
		/// </summary>
		public void Update()
		{
			if (mConnection == null)
			{
				return;
			}
			AppPlatformData platform = mConnection.PlatformData;
			AppPlatformCustomerData customer = mConnection.CustomerData;
			if (!Object.ReferenceEquals(platform, mLastPlatformData) || !Object.ReferenceEquals(customer, mLastCustomerData))
			{
				mLastPlatformData = platform;
				mLastCustomerData = customer;
				PositionFilter.FilterPositions(mConnection, platform, customer);
				PositionFilter.PruneCache();
				OnGameDataRefresh();
			}
		}

		/// <summary>
		/// Called after new platform or customer data were taken in.
		/// </summary>
		protected virtual void OnGameDataRefresh()
		{
		}

		/// <summary>
		/// The game can be traded once the platform data is loaded and the label's config does not
		/// disable it. Whether any asset is open is the option filter's answer.
		/// </summary>
		public bool IsTradable()
		{
			if (mConnection == null || OptionFilter == null || !OptionFilter.HasData)
			{
				return false;
			}
			return !MainModel.Config.IsDisabled(GameName);
		}

		#region Taking and cancelling

		/// <summary>
		/// Sends the position to the server; the result reaches the confirmation through
		/// OnPositionResult. An action the connection would refuse fails at once.
		/// </summary>
		public void TakePosition(AppTakePositionData data, AppTakePositionConfirmation confirmation)
		{
			TakePlatformActionBase action = CreateTakePositionAction(data, confirmation);
			if (action == null || !action.IsValid)
			{
				data.Errors = MainModel.NativeTerms.errorOperationFailed;
				confirmation.OnPositionResult(data);
				return;
			}
			mConnection.TakeAction(action);
		}

		/// <summary>
		/// Cancels the position that data holds (taken in the cancel window). The confirmation has
		/// already shown "canceled"; a failure is only logged.
		/// </summary>
		public void CancelPosition(AppTakePositionData data, AppTakePositionConfirmation confirmation)
		{
			if (data == null)
			{
				return;
			}
			AppPlatformPositionBase position = data.Position as AppPlatformPositionBase;
			if (position == null)
			{
				GameLogger.ErrorLog("cancel without a position");
				return;
			}
			TakePlatformActionBase action = new AppCancelPositionAction(position, errors => OnCancelDone(position, errors), mConnection);
			if (!action.IsValid)
			{
				GameLogger.ErrorLog("cancel not possible");
				return;
			}
			mConnection.TakeAction(action);
		}

		/// <summary>
		/// The request that takes data's position; it must set data.Errors or data.Position and
		/// call confirmation.OnPositionResult(data) when the reply is in.
		/// </summary>
		protected abstract TakePlatformActionBase CreateTakePositionAction(AppTakePositionData data, AppTakePositionConfirmation confirmation);

		/// <summary>
		/// The cancel request's answer: a cancelled position is no longer open; a refusal is only
		/// logged (the confirmation has already shown "canceled").
		/// </summary>
		private void OnCancelDone(AppPlatformPositionBase position, string errors)
		{
			if (errors != null)
			{
				GameLogger.ErrorLog("cancel failed: " + errors);
				return;
			}
			PositionFilter.RemoveCachePosition(position);
		}

		#endregion Taking and cancelling

		#region Positions

		/// <summary>
		/// What the position would earn if it ended at currentRate: the payout when it is in the
		/// money, nothing at the strike, and the lost stake (less any refund) otherwise.
		/// </summary>
		public decimal GetEstimatedProfit(AppPlatformPositionBase position, decimal currentRate)
		{
			decimal? amount = PositionAmount(position);
			bool? call = PositionIsCall(position);
			if (position == null || !amount.HasValue || !call.HasValue)
			{
				return 0M;
			}
			decimal strike = position.GetRate();
			if (currentRate == strike)
			{
				return 0M;
			}
			bool inTheMoney = call.Value ? currentRate > strike : currentRate < strike;
			if (inTheMoney)
			{
				return amount.Value * OptionProfitPercent(PositionOption(position)) / 100M;
			}
			return -amount.Value + amount.Value * PositionRefundPercent(position) / 100M;
		}

		protected abstract decimal? PositionAmount(AppPlatformPositionBase position);

		/// <summary>
		/// True for call, false for put, null when unknown.
		/// </summary>
		protected abstract bool? PositionIsCall(AppPlatformPositionBase position);

		protected abstract decimal PositionRefundPercent(AppPlatformPositionBase position);

		/// <summary>
		/// The option (or rule) the position was taken on, or null when the platform data no longer
		/// lists it.
		/// </summary>
		protected abstract AppPlatformOptionBase PositionOption(AppPlatformPositionBase position);

		protected abstract int? PositionAssetId(AppPlatformPositionBase position);

		protected abstract DateTime? PositionExpiry(AppPlatformPositionBase position);

		/// <summary>
		/// A started live stream of the position's asset (the caller ends it), or null without a
		/// label or asset.
		/// </summary>
		public GameStreamingAsset StreamingAssetFromPosition(AppPlatformPositionBase position)
		{
			if (position == null)
			{
				return null;
			}
			int? assetId = PositionAssetId(position);
			if (!assetId.HasValue)
			{
				return null;
			}
			AppPlatformAssetData asset = MainModel.GetAssetById(assetId.Value);
			if (asset == null)
			{
				return null;
			}
			GameStreamingAsset stream = MainModel.GraphDataModel.RequestStreamingGraphData(new AppGraphDataRequest(GameName, asset, PositionOption(position), null, null));
			if (stream != null)
			{
				stream.OnStart();
			}
			return stream;
		}

		/// <summary>
		/// Asks for one page of the game's expired positions; the returned action is the handle the
		/// callback's args carry. args.Data holds the positions of this game that are valid.
		/// </summary>
		public object GetExpiredPositions(int from, int limit, DateTime? date, int? assetId, Action<ExpiredPositionsEventsArgs> callback)
		{
			GetExpiredPositionsAction action = new GetExpiredPositionsAction(GameName, from, limit, date, assetId, args =>
			{
				args.Data = FilterExpired(args);
				if (callback != null)
				{
					callback(args);
				}
			}, mConnection);
			mConnection.TakeAction(action);
			return action;
		}

		/// <summary>
		/// The valid expired positions of this game in the reply, tagged with the game.
		/// </summary>
		protected abstract IEnumerable<AppExpiredPositionBase> FilterExpired(ExpiredPositionsEventsArgs args);

		/// <summary>
		/// The valid positions of one of the reply's lists, each and its option tagged with the
		/// game; nothing for an error or a missing list.
		/// </summary>
		protected IEnumerable<AppExpiredPositionBase> TagExpired(ExpiredPositionsEventsArgs args, Func<AppExpiredPositionsInnerData, AppExpiredBinaryPosition[]> list)
		{
			AppExpiredBinaryPosition[] positions = args.Error != null || args.Result == null || args.Result.data == null ? null : list(args.Result.data);
			if (positions == null)
			{
				yield break;
			}
			foreach (AppExpiredBinaryPosition pos in positions)
			{
				if (pos == null || !pos.IsValid())
				{
					continue;
				}
				pos.GameId = GameName;
				pos.ExpiredOption.GameId = GameName;
				yield return pos;
			}
		}

		#endregion Positions

		#region Presentation

		/// <summary>
		/// The confirmation dialog's cells: investment, expiry and the payout if it ends in the
		/// money.
		/// </summary>
		public IEnumerable<AppPresentableData> PresentableDataFromTakePositionData(AppTakePositionData data)
		{
			List<AppPresentableData> cells = new List<AppPresentableData>();
			AppPlatformMobileTerms terms = MainModel.NativeTerms;
			cells.Add(new AppPresentableData(terms.investment, MainModel.FormatCurrency(data.Amount)));
			DateTime? expiry = OptionExpiry(data.Option, data.AdditionalData);
			cells.Add(new AppPresentableData(terms.expiry, expiry.HasValue ? FormatTime(expiry.Value) : "N/A"));
			decimal percent = OptionProfitPercent(data.Option);
			cells.Add(new AppPresentableData(terms.payout, MainModel.FormatCurrency(data.Amount + data.Amount * percent / 100M)));
			return cells;
		}

		/// <summary>
		/// A position's cells (sell, rollover and double-up dialogs): investment, strike rate,
		/// expiry and payout.
		/// </summary>
		public IEnumerable<AppPresentableData> PresentableDataFromPosition(AppPlatformPositionBase position)
		{
			List<AppPresentableData> cells = new List<AppPresentableData>();
			AppPlatformMobileTerms terms = MainModel.NativeTerms;
			decimal? amount = PositionAmount(position);
			cells.Add(new AppPresentableData(terms.investment, amount.HasValue ? MainModel.FormatCurrency(amount.Value) : "N/A"));
			cells.Add(new AppPresentableData(terms.strikeRate, FormatRate(position.GetRate(), PositionAssetId(position))));
			DateTime? expiry = PositionExpiry(position);
			cells.Add(new AppPresentableData(terms.expiryTime, expiry.HasValue ? FormatTime(expiry.Value) : "N/A"));
			string payout = "N/A";
			if (amount.HasValue)
			{
				payout = MainModel.FormatCurrency(amount.Value + amount.Value * OptionProfitPercent(PositionOption(position)) / 100M);
			}
			cells.Add(new AppPresentableData(terms.payout, payout));
			return cells;
		}

		/// <summary>
		/// The end of an option (or of a position taken on it with the given additional data).
		/// </summary>
		protected abstract DateTime? OptionExpiry(AppPlatformOptionBase option, object[] additionalData);

		protected abstract decimal OptionProfitPercent(AppPlatformOptionBase option);

		/// <summary>
		/// A UTC time in the server's zone, in the confirmation dialog's time format.
		/// </summary>
		protected string FormatTime(DateTime utc)
		{
			return mConnection.Time.FormatDateTime(utc, MainModel.Config.ConfirmationDialogTimeFormat);
		}

		/// <summary>
		/// The rate with the asset's digits (5 when the asset does not say).
		/// </summary>
		protected string FormatRate(decimal rate, int? assetId)
		{
			int digits = 5;
			if (assetId.HasValue)
			{
				AppPlatformAssetData asset = MainModel.GetAssetById(assetId.Value);
				if (asset != null && asset.tailDigits.HasValue)
				{
					digits = asset.tailDigits.Value;
				}
			}
			return rate.ToString("F" + digits, CultureInfo.InvariantCulture);
		}

		#endregion Presentation
	}
}
