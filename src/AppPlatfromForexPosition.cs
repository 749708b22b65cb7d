using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An open forex position as the customer reply lists it under forexPositions.
	/// </summary>
	public class AppPlatfromForexPosition : AppPlatformPositionBase
	{
		public AppPlatfromForexPosition()
		{
		}

		public long? id
		{
			get; private set;
		}

		public int? assetId
		{
			get; private set;
		}

		public long? dateTimestamp
		{
			get; private set;
		}

		public decimal? rate
		{
			get; private set;
		}

		public override string GetId()
		{
			if (!id.HasValue)
			{
				return string.Empty;
			}
			return id.Value.ToString();
		}

		public override bool IsValid()
		{
			return id.HasValue && assetId.HasValue && dateTimestamp.HasValue && rate.HasValue;
		}

		public override decimal GetRate()
		{
			return rate.GetValueOrDefault();
		}

		public override DateTime GetTakenTime()
		{
			return FromUnixSeconds(dateTimestamp.GetValueOrDefault());
		}
	}
}
