namespace AssemblyCSharp
{
	/// <summary>
	/// A virtual option as the platform reply lists it under ldoVirtualOptions.
	/// </summary>
	public class AppPlatformldoVirtualOption : AppPlatformOptionBase
	{
		public AppPlatformldoVirtualOption()
		{
		}
	}
}
