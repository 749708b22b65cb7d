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

		public int? assetId
		{
			get; private set;
		}

		public long? dateTimestamp
		{
			get; private set;
		}

		public override bool IsValid()
		{
			return id.HasValue && assetId.HasValue && dateTimestamp.HasValue && rate.HasValue;
		}

		public override DateTime GetTakenTime()
		{
			return FromUnixSeconds(dateTimestamp.GetValueOrDefault());
		}
	}
}
