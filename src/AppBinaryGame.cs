using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace AssemblyCSharp
{
	/// <summary>
	/// The binary game; long term and pairs derive from it and differ in their option filter, their
	/// early-close rules and their expired list.
	/// </summary>
	public class AppBinaryGame : GameLogicBase, IRollover, IDoubleup
	{
		private AppBinaryMoneyPolicy mMoneyPolicy;

		public AppBinaryGame(AppMainModel mainModel) : base(mainModel)
		{
		}

		#region Public API

		public override string GameName { get { return "binary"; } }

		public override string GetTerm(AppPlatformTerms terms) { return terms.mobileApps.binaryOption; }

		public override GUIAbstractPlatformContainer CreatePlatformComponent(PrivotiaApplicationBase app, string name)
		{
			return new GUIContainerPlatformBinary(app, name, this);
		}

		/// <summary>
		/// The stake rules: the limits of the game's open options.
		/// </summary>
		public IGameMoneyChangePolicy MoneyPolicy
		{
			get
			{
				if (mMoneyPolicy == null)
				{
					mMoneyPolicy = new AppBinaryMoneyPolicy(this);
				}
				return mMoneyPolicy;
			}
		}

		/// <summary>
		/// A stake is accepted when it is positive and inside the money policy's limits.
		/// </summary>
		public bool ValidatePrice(decimal price)
		{
			if (price <= 0M)
			{
				return false;
			}
			return MoneyPolicy.IsValid(price);
		}

		/// <summary>
		/// Opens the confirmation dialog for the trade; the confirmation model sends it on approval.
		/// </summary>
		public void StartTakePositionLogic(AppTakePositionData data)
		{
			ConfirmationDialog dialog = ((PrivotiaApplication)MainModel.App).MainScreen.ConfirmationDialog;
			MainModel.TakePositionModel.StartTakePosition(data, dialog, dialog, GameName);
		}

		/// <summary>
		/// The smallest minAmount and the largest maxAmount among the open options of the game;
		/// null where no option sets a limit.
		/// </summary>
		public void GetAmountLimits(out decimal? min, out decimal? max)
		{
			min = null;
			max = null;
			foreach (AppPlatformBinaryOption option in OpenOptions())
			{
				if (option.minAmount.HasValue && (!min.HasValue || option.minAmount.Value < min.Value))
				{
					min = option.minAmount.Value;
				}
				if (option.maxAmount.HasValue && (!max.HasValue || option.maxAmount.Value > max.Value))
				{
					max = option.maxAmount.Value;
				}
			}
		}

		private IEnumerable<AppPlatformBinaryOption> OpenOptions()
		{
			if (OptionFilter == null)
			{
				yield break;
			}
			foreach (AppPlatformAssetData asset in OptionFilter.TradableAssets())
			{
				foreach (AppPlatformOptionBase option in OptionFilter.AssetAvailableOptions(asset.id.Value))
				{
					yield return (AppPlatformBinaryOption)option;
				}
			}
		}

		#endregion Public API

		#region Option and position filters

		protected override OptionFilterBase CreateGameOptionFilter()
		{
			return CreateOptionFilter();
		}

		protected virtual BinaryOptionFilter CreateOptionFilter()
		{
			return new BinaryOptionFilter(mConnection, BinaryMode.Binary);
		}

		protected override PositionFilterBase CreatePositionFilter()
		{
			return new BinaryPositionFilter(GameName, mConnection);
		}

		#endregion Option and position filters

		#region Early close, rollover and double up

		/// <summary>
		/// The option must be known and valid, early close not suspended, and the option not yet
		/// inside its last noPositionTime minutes.
		/// </summary>
		public virtual bool CanSell(AppPlatformPositionBase position, decimal currentRate)
		{
			AppPlatformBinaryOption option = PositionOption(position) as AppPlatformBinaryOption;
			if (option == null || !option.IsValid())
			{
				return false;
			}
			if (option.bmoSuspended.GetValueOrDefault())
			{
				return false;
			}
			return IsBeforeNoPositionTime(option);
		}

		/// <summary>
		/// Rolling over needs the option still before its last noPositionTime minutes and a later
		/// option of the same asset to move to.
		/// </summary>
		public virtual bool CanRollover(AppPlatformPositionBase position, decimal currentRate)
		{
			AppPlatformBinaryOption option = PositionOption(position) as AppPlatformBinaryOption;
			if (option == null || !option.IsValid() || !IsBeforeNoPositionTime(option))
			{
				return false;
			}
			return GetAvailableOptions(position).Cast<object>().Any();
		}

		/// <summary>
		/// Doubling up takes a second position on the same option, so the option must still take
		/// positions.
		/// </summary>
		public bool CanDoubleUp(AppPlatformPositionBase position, decimal currentRate)
		{
			AppPlatformBinaryOption option = PositionOption(position) as AppPlatformBinaryOption;
			if (option == null || !option.IsValid() || currentRate <= 0M)
			{
				return false;
			}
			return IsBeforeNoPositionTime(option);
		}

		private bool IsBeforeNoPositionTime(AppPlatformBinaryOption option)
		{
			DateTime now = mConnection.Time.UtcNow;
			int noPositionMinutes = option.noPositionTime.GetValueOrDefault();
			return now + TimeSpan.FromMinutes(noPositionMinutes) < GameCommon.UnixTimeStampToDateTime(option.endDateTimestamp.Value);
		}

		/// <summary>
		/// The open options of the position's asset that end after the position's own option,
		/// soonest first.
		/// </summary>
		public IEnumerable GetAvailableOptions(AppPlatformPositionBase position)
		{
			List<AppPlatformBinaryOption> later = new List<AppPlatformBinaryOption>();
			AppPlatformBinaryOption option = PositionOption(position) as AppPlatformBinaryOption;
			int? assetId = PositionAssetId(position);
			if (option == null || !assetId.HasValue)
			{
				return later;
			}
			foreach (AppPlatformOptionBase candidate in OptionFilter.AssetAvailableOptions(assetId.Value))
			{
				AppPlatformBinaryOption binary = (AppPlatformBinaryOption)candidate;
				if (binary.endDateTimestamp.Value > option.endDateTimestamp.Value)
				{
					later.Add(binary);
				}
			}
			return later;
		}

		/// <summary>
		/// The additional investment a rollover takes: the position's amount again.
		/// </summary>
		public decimal? GetRolloverAmount(AppPlatformPositionBase position)
		{
			return PositionAmount(position);
		}

		/// <summary>
		/// What the stake with the additional investment pays on the first later option if it
		/// ends in the money.
		/// </summary>
		public decimal? GetRolloverPayout(AppPlatformPositionBase position)
		{
			decimal? amount = PositionAmount(position) + GetRolloverAmount(position);
			AppPlatformBinaryOption next = GetAvailableOptions(position).Cast<AppPlatformBinaryOption>().FirstOrDefault();
			if (!amount.HasValue || next == null)
			{
				return null;
			}
			return amount.Value + amount.Value * next.profit.GetValueOrDefault() / 100M;
		}

		public void DoubleUp(AppDoubleUpRequest request, Action<AppDoubleUpRequest> callback)
		{
			TakePlatformActionBase action = CreateDoubleUpAction(request, callback);
			if (action == null || !action.IsValid)
			{
				request.Errors = MainModel.NativeTerms.errorOperationFailed;
				if (callback != null)
				{
					callback(request);
				}
				return;
			}
			mConnection.TakeAction(action);
		}

		#endregion Early close, rollover and double up

		#region Requests

		/// <summary>
		/// The taken position is listed at once (until the reloaded customer data lists it), then
		/// the confirmation gets the result.
		/// </summary>
		protected override TakePlatformActionBase CreateTakePositionAction(AppTakePositionData data, AppTakePositionConfirmation confirmation)
		{
			return new AppBinaryTakePositionAction(data, result =>
			{
				AppPlatformPositionBase position = result.Position as AppPlatformPositionBase;
				if (result.Errors == null && position != null && position.IsValid())
				{
					PositionFilter.AddCachePosition(position);
				}
				confirmation.OnPositionResult(result);
			}, mConnection);
		}

		protected virtual TakePlatformActionBase CreateDoubleUpAction(AppDoubleUpRequest request, Action<AppDoubleUpRequest> callback)
		{
			return new AppDoubleUpPositionAction(request, callback, mConnection);
		}

		/// <summary>
		/// Asks the server what it pays for the position now; the callback gets the price, or null
		/// and the error.
		/// </summary>
		public void RequestSellPrice(AppPlatformPositionBase position, Action<AppBinaryBMOGetPriceResponse, string> callback)
		{
			TakeOrFail(new AppGetSellPriceAction(position, callback, mConnection), () => callback(null, MainModel.NativeTerms.errorOperationFailed));
		}

		/// <summary>
		/// Sells the position at the price the server offered; the callback gets null or the error.
		/// </summary>
		public void Sell(AppPlatformPositionBase position, decimal price, Action<string> callback)
		{
			TakeOrFail(new AppSellPositionAction(position, price, callback, mConnection), () => callback(MainModel.NativeTerms.errorOperationFailed));
		}

		/// <summary>
		/// Moves the position to the later option; the callback gets null or the error.
		/// </summary>
		public void Rollover(AppPlatformPositionBase position, AppPlatformOptionBase option, Action<string> callback)
		{
			TakeOrFail(new AppRolloverPositionAction(position, option, callback, mConnection), () => callback(MainModel.NativeTerms.errorOperationFailed));
		}

		private void TakeOrFail(TakePlatformActionBase action, Action fail)
		{
			if (!action.IsValid)
			{
				fail();
				return;
			}
			mConnection.TakeAction(action);
		}

		#endregion Requests

		#region Positions

		protected override decimal? PositionAmount(AppPlatformPositionBase position)
		{
			AppBinaryPlatformPosition binary = position as AppBinaryPlatformPosition;
			return binary == null ? null : binary.amount;
		}

		protected override bool? PositionIsCall(AppPlatformPositionBase position)
		{
			AppBinaryPlatformPosition binary = position as AppBinaryPlatformPosition;
			if (binary == null || binary.position == null)
			{
				return null;
			}
			return binary.position != "put";
		}

		protected override decimal PositionRefundPercent(AppPlatformPositionBase position)
		{
			AppPlatformBinaryOption option = PositionOption(position) as AppPlatformBinaryOption;
			return option == null ? 0M : option.loss.GetValueOrDefault();
		}

		protected override AppPlatformOptionBase PositionOption(AppPlatformPositionBase position)
		{
			AppBinaryPlatformPosition binary = position as AppBinaryPlatformPosition;
			if (binary == null || !binary.optionId.HasValue || OptionFilter == null)
			{
				return null;
			}
			return OptionFilter.OptionById(binary.optionId.Value.ToString());
		}

		protected override int? PositionAssetId(AppPlatformPositionBase position)
		{
			AppBinaryPlatformPosition binary = position as AppBinaryPlatformPosition;
			return binary == null ? null : binary.assetId;
		}

		protected override DateTime? PositionExpiry(AppPlatformPositionBase position)
		{
			return OptionExpiry(PositionOption(position), null);
		}

		protected override DateTime? OptionExpiry(AppPlatformOptionBase option, object[] additionalData)
		{
			AppPlatformBinaryOption binary = option as AppPlatformBinaryOption;
			if (binary == null || !binary.endDateTimestamp.HasValue)
			{
				return null;
			}
			return GameCommon.UnixTimeStampToDateTime(binary.endDateTimestamp.Value);
		}

		protected override decimal OptionProfitPercent(AppPlatformOptionBase option)
		{
			AppPlatformBinaryOption binary = option as AppPlatformBinaryOption;
			return binary == null ? 0M : binary.profit.GetValueOrDefault();
		}

		/// <summary>
		/// The valid positions of expiredBinary, tagged "binary".
		/// </summary>
		protected override IEnumerable<AppExpiredPositionBase> FilterExpired(ExpiredPositionsEventsArgs args)
		{
			return TagExpired(args, data => data.expiredBinary);
		}

		#endregion Positions
	}
}
