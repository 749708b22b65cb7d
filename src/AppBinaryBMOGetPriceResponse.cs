using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Reply of the early-close price request: the amount the server pays for the position if it
	/// is sold now, and for how many seconds the offer stands.
	/// </summary>
	public class AppBinaryBMOGetPriceResponse : IJsonParsable
	{
		private DateTime mReceived;

		public AppBinaryBMOGetPriceResponse()
		{
			mReceived = DateTime.UtcNow;
		}

		public long? positionId
		{
			get; private set;
		}

		public decimal? price
		{
			get; private set;
		}

		public int? validFor
		{
			get; private set;
		}

		/// <summary>
		/// Seconds the offer still stands at the given UTC time; 0 once it has lapsed or when the
		/// reply had no price.
		/// </summary>
		public int SecondsLeft(DateTime utcNow)
		{
			if (!price.HasValue || !validFor.HasValue)
			{
				return 0;
			}
			double left = (mReceived.AddSeconds(validFor.Value) - utcNow).TotalSeconds;
			if (left <= 0)
			{
				return 0;
			}
			return (int)Math.Ceiling(left);
		}
	}
}
