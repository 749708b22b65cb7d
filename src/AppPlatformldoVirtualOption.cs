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
