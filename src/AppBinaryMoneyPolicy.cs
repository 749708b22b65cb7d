namespace AssemblyCSharp
{
	/// <summary>
	/// The stake of the binary games: any positive amount inside the limits of the game's open
	/// options. It starts at the smallest allowed amount.
	/// </summary>
	public class AppBinaryMoneyPolicy : IGameMoneyChangePolicy
	{
		private AppBinaryGame mGame;
		private decimal? mValue;

		public AppBinaryMoneyPolicy(AppBinaryGame game)
		{
			this.mGame = game;
		}

		/// <summary>
		/// The amount last set, or the smallest allowed amount (0 without limits) before any.
		/// </summary>
		public decimal GetValue()
		{
			if (mValue.HasValue)
			{
				return mValue.Value;
			}
			decimal? min;
			decimal? max;
			mGame.GetAmountLimits(out min, out max);
			return min.GetValueOrDefault();
		}

		/// <summary>
		/// Keeps the amount brought inside the limits: below the minimum gives the minimum, above
		/// the maximum the maximum, a negative amount 0.
		/// </summary>
		public decimal SetValue(decimal value)
		{
			decimal? min;
			decimal? max;
			mGame.GetAmountLimits(out min, out max);
			if (value < 0M)
			{
				value = 0M;
			}
			if (min.HasValue && value < min.Value)
			{
				value = min.Value;
			}
			if (max.HasValue && value > max.Value)
			{
				value = max.Value;
			}
			mValue = value;
			return value;
		}

		public bool IsValid(decimal value)
		{
			if (value <= 0M)
			{
				return false;
			}
			decimal? min;
			decimal? max;
			mGame.GetAmountLimits(out min, out max);
			if (min.HasValue && value < min.Value)
			{
				return false;
			}
			if (max.HasValue && value > max.Value)
			{
				return false;
			}
			return true;
		}
	}
}
