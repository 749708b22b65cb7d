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
	}
}
