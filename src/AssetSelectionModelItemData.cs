namespace AssemblyCSharp
{
	/// <summary>
	/// The asset list's selection: the selected asset with the platform slot it goes to
	/// (SelectionId, an int; null for the "no trading" entry, which has no asset), whether it is
	/// a favourite, and the no-trading category when nothing tradable is selected.
	/// </summary>
	public class AssetSelectionModelItemData
	{
		public AssetSelectionModelItemData(object selectionId, AppPlatformAssetData data, bool isFavorite, string noTradingType)
		{
			SelectionId = selectionId;
			Data = data;
			IsFavorite = isFavorite;
			NoTradingType = noTradingType;
		}

		public object SelectionId
		{
			get; private set;
		}

		public AppPlatformAssetData Data
		{
			get; private set;
		}

		public bool IsFavorite
		{
			get; private set;
		}

		public string NoTradingType
		{
			get; private set;
		}
	}
}
