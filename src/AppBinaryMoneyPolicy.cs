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

		public decimal SetValue(decimal value)
		{
			decimal? min;
			decimal? max;
			mGame.GetAmountLimits(out min, out max);
			mValue = Clamp(value, min, max);
			return mValue.Value;
		}

		public bool IsValid(decimal value)
		{
			decimal? min;
			decimal? max;
			mGame.GetAmountLimits(out min, out max);
			return IsInLimits(value, min, max);
		}

		/// <summary>
		/// Positive and inside the limits; a limit that is not set does not apply.
		/// </summary>
		internal static bool IsInLimits(decimal value, decimal? min, decimal? max)
		{
			return value > 0M && (!min.HasValue || value >= min.Value) && (!max.HasValue || value <= max.Value);
		}

		/// <summary>
		/// The amount brought inside the limits: below the minimum gives the minimum, above the
		/// maximum the maximum, a negative amount 0.
		/// </summary>
		internal static decimal Clamp(decimal value, decimal? min, decimal? max)
		{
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
			return value;
		}
	}
}
