namespace AssemblyCSharp
{
	/// <summary>
	/// A one-touch option as the platform reply lists it under oneTouchOptions.
	/// </summary>
	public class AppPlatfromOneTouchOption : AppPlatformOptionBase
	{
		public AppPlatfromOneTouchOption()
		{
		}

		public long? endDateTimestamp
		{
			get; private set;
		}
	}
}
