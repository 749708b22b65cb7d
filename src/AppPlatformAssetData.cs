namespace AssemblyCSharp
{
	/// <summary>
	/// One asset of the platform catalogue: its id and name, its category (type), how many digits
	/// its rates show, and the product flags that depend on the asset.
	/// </summary>
	public class AppPlatformAssetData : IJsonParsable
	{
		public AppPlatformAssetData()
		{
		}

		public int? id
		{
			get; private set;
		}

		public string name
		{
			get; private set;
		}

		/// <summary>
		/// Category key; also the term key of the category's shown name.
		/// </summary>
		public string type
		{
			get; private set;
		}

		/// <summary>
		/// Digits after the decimal point a rate of this asset shows.
		/// </summary>
		public int? tailDigits
		{
			get; private set;
		}

		/// <summary>
		/// Digits of the rate that make one pip.
		/// </summary>
		public int? pipTailDigits
		{
			get; private set;
		}

		/// <summary>
		/// True when long-term positions on the asset may be closed early.
		/// </summary>
		public bool? bmoEnabled
		{
			get; private set;
		}

		/// <summary>
		/// Share of today's positions on the asset that are calls, in percent (0 to 100).
		/// </summary>
		public int? callPercent
		{
			get; private set;
		}

		/// <summary>
		/// Pairs: id of the asset that the call side of this asset's pair stands for.
		/// </summary>
		public int? pairsCall
		{
			get; private set;
		}

		/// <summary>
		/// Pairs: id of the asset that the put side of this asset's pair stands for.
		/// </summary>
		public int? pairsPut
		{
			get; private set;
		}
	}
}
