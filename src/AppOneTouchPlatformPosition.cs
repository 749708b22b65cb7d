using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An open one-touch position as the customer reply lists it under oneTouchPositions.
	/// </summary>
	public class AppOneTouchPlatformPosition : AppPlatformPositionBase
	{
		public AppOneTouchPlatformPosition()
		{
		}

		public long? optionId
		{
			get; private set;
		}

		public long? dateTimestamp
		{
			get; private set;
		}

		public override bool IsValid()
		{
			return id.HasValue && optionId.HasValue && dateTimestamp.HasValue && rate.HasValue;
		}

		public override DateTime GetTakenTime()
		{
			return FromUnixSeconds(dateTimestamp.GetValueOrDefault());
		}
	}
}
