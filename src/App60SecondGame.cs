using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// The sixty-second game: positions are taken under the asset's current rule and expire a
	/// chosen number of seconds later.
	/// </summary>
	public class App60SecondGame : GameLogicBase
	{
		public App60SecondGame(AppMainModel mainModel) : base(mainModel)
		{
		}

		/// <summary>
		/// Raised whenever new platform or customer data were taken in (new rules, new positions).
		/// </summary>
		public event EventHandler GameDataRefresh;

		public override string GameName { get { return "sixtySeconds"; } }

		public override string GetTerm(AppPlatformTerms terms) { return terms.mobileApps.sixtySec; }

		public override GUIAbstractPlatformContainer CreatePlatformComponent(PrivotiaApplicationBase app, string name)
		{
			return new GUI60SecondPlatformContainer(app, name, this);
		}

		protected override OptionFilterBase CreateGameOptionFilter()
		{
			return new SixtySecOptionFilter(mConnection);
		}

		protected override PositionFilterBase CreatePositionFilter()
		{
			return new SixtySecPositionFilter(GameName, mConnection);
		}

		protected override void OnGameDataRefresh()
		{
			if (GameDataRefresh != null)
			{
				GameDataRefresh(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Opens the confirmation dialog. A trade without an expiry (AdditionalData[0] &lt; 0) or
		/// with an amount outside the rule's limits is dropped, as the binary press drops an
		/// invalid stake.
		/// </summary>
		public void StartTakePositionLogic(AppTakePositionData data)
		{
			if (ExpiryOf(data) < 0)
			{
				GameLogger.DebugLog("sixty seconds trade without expiry");
				return;
			}
			AppPlatfrom60SecRule rule = data.Option as AppPlatfrom60SecRule;
			if (rule == null || !SixtySecMoneyPolicy.IsInLimits(rule, data.Amount))
			{
				GameLogger.DebugLog("sixty seconds trade outside the rule's limits");
				return;
			}
			ConfirmationDialog dialog = ((PrivotiaApplication)MainModel.App).MainScreen.ConfirmationDialog;
			MainModel.TakePositionModel.StartTakePosition(data, dialog, dialog, GameName);
		}

		private static int ExpiryOf(AppTakePositionData data)
		{
			if (data.AdditionalData == null || data.AdditionalData.Length == 0 || !(data.AdditionalData[0] is int))
			{
				return -1;
			}
			return (int)data.AdditionalData[0];
		}

		protected override TakePlatformActionBase CreateTakePositionAction(AppTakePositionData data, AppTakePositionConfirmation confirmation)
		{
			AppPlatfrom60SecRule rule = data.Option as AppPlatfrom60SecRule;
			if (rule == null)
			{
				return null;
			}
			GamePositionDirection direction = data.Direction == AppTakePositionDirection.Put ? GamePositionDirection.Put : GamePositionDirection.Call;
			return new TakeAction(this, rule, data, direction, ExpiryOf(data), confirmation, mConnection);
		}

		#region Positions

		protected override decimal? PositionAmount(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			return sixty == null ? null : sixty.amount;
		}

		protected override bool? PositionIsCall(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			if (sixty == null || sixty.position == null)
			{
				return null;
			}
			return sixty.position != "put";
		}

		/// <summary>
		/// A sixty-second position out of the money returns nothing.
		/// </summary>
		protected override decimal PositionRefundPercent(AppPlatformPositionBase position)
		{
			return 0M;
		}

		protected override AppPlatformOptionBase PositionOption(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			if (sixty == null || !sixty.ruleId.HasValue || OptionFilter == null)
			{
				return null;
			}
			return OptionFilter.OptionById(sixty.ruleId.Value.ToString());
		}

		protected override int? PositionAssetId(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			return sixty == null ? null : sixty.assetId;
		}

		protected override DateTime? PositionExpiry(AppPlatformPositionBase position)
		{
			App60SecPlatformPosition sixty = position as App60SecPlatformPosition;
			return sixty == null ? null : sixty.endDate;
		}

		/// <summary>
		/// A position taken now with the chosen seconds ends that many seconds from now.
		/// </summary>
		protected override DateTime? OptionExpiry(AppPlatformOptionBase option, object[] additionalData)
		{
			if (additionalData == null || additionalData.Length == 0 || !(additionalData[0] is int) || (int)additionalData[0] < 0)
			{
				return null;
			}
			return mConnection.Time.UtcNow.AddSeconds((int)additionalData[0]);
		}

		protected override decimal OptionProfitPercent(AppPlatformOptionBase option)
		{
			AppPlatfrom60SecRule rule = option as AppPlatfrom60SecRule;
			return rule == null ? 0M : rule.profit.GetValueOrDefault();
		}

		/// <summary>
		/// The valid positions of expiredSixtySeconds, tagged "sixtySeconds".
		/// </summary>
		protected override IEnumerable<AppExpiredPositionBase> FilterExpired(ExpiredPositionsEventsArgs args)
		{
			return TagExpired(args, data => data.expiredSixtySeconds);
		}

		#endregion Positions

		/// <summary>
		/// The sixty-second request that also reports its result to the confirmation.
		/// </summary>
		private class TakeAction : AppSixtySecTakePositionAction
		{
			private AppTakePositionData mData;
			private AppTakePositionConfirmation mConfirmation;

			public TakeAction(App60SecondGame game, AppPlatfrom60SecRule rule, AppTakePositionData data, GamePositionDirection direction,
			                  int expiry, AppTakePositionConfirmation confirmation, IPlatformConnection connection)
				: base(game, rule, data.Amount, direction, expiry, connection)
			{
				mData = data;
				mConfirmation = confirmation;
			}

			public override bool ProccessResponse(object result, string errors)
			{
				bool handled = base.ProccessResponse(result, errors);
				mData.Errors = errors;
				if (errors == null)
				{
					mData.Position = result as App60SecPlatformPosition;
				}
				mConfirmation.OnPositionResult(mData);
				return handled;
			}
		}
	}
}
