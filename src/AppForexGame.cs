namespace AssemblyCSharp
{
	/// <summary>
	/// What the forex screens ask of the forex game: its rule for a position, its multiplier and
	/// the rates a buy or sell would get. No label registers a forex game (AddGameLogics), so only
	/// these members exist; a registered forex game derives from this class.
	/// </summary>
	public abstract class AppForexGame : GameLogicBase
	{
		private decimal mForexMultiplier;

		protected AppForexGame(AppMainModel mainModel, decimal forexMultiplier) : base(mainModel)
		{
			this.mForexMultiplier = forexMultiplier;
		}

		/// <summary>
		/// How many units of the asset one unit of stake controls.
		/// </summary>
		public decimal GetForexMultiplier()
		{
			return mForexMultiplier;
		}

		/// <summary>
		/// The forex rule of the position's asset, or null.
		/// </summary>
		public AppPlatformOptionBase OptionFromPosition(AppPlatfromForexPosition position)
		{
			if (position == null || !position.assetId.HasValue || mConnection == null)
			{
				return null;
			}
			AppPlatformData platform = mConnection.PlatformData;
			if (platform == null || platform.data == null || platform.data.forexRules == null)
			{
				return null;
			}
			foreach (AppPlatformForexRule rule in platform.data.forexRules)
			{
				if (rule != null && rule.assetId == position.assetId)
				{
					rule.GameId = GameName;
					return rule;
				}
			}
			return null;
		}

		/// <summary>
		/// A "buy" is entered at rate with the stop loss below and the take profit above it; a
		/// sell the other way round. The pip value is what one pip moves the stake.
		/// </summary>
		public AppForexBuySellData GetBuySellData(AppForexSelection selection, decimal rate, string type)
		{
			decimal pip = selection.PipSize;
			decimal stopLoss = selection.StopLossPips * pip;
			decimal takeProfit = selection.TakeProfitPips * pip;
			decimal pipValue = selection.Amount * mForexMultiplier * pip;
			if (type == "buy")
			{
				return new AppForexBuySellData(rate, rate - stopLoss, rate + takeProfit, pipValue);
			}
			return new AppForexBuySellData(rate, rate + stopLoss, rate - takeProfit, pipValue);
		}
	}
}
