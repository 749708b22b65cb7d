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

		public long? id
		{
			get; private set;
		}

		public int? assetId
		{
			get; private set;
		}

		public long? endDateTimestamp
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
	}
}
