namespace AssemblyCSharp
{
	/// <summary>
	/// A forex trading rule of one asset as the platform reply lists it under forexRules.
	/// </summary>
	public class AppPlatformForexRule : AppPlatformOptionBase
	{
		public AppPlatformForexRule()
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
