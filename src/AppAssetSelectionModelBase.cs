using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The asset the desk trades: the asset list publishes its choice here and the platform
	/// containers and the desk follow AssetSelectionChanged.
	/// </summary>
	public abstract class AppAssetSelectionModelBase : AppInnerModelBase
	{
		protected AppAssetSelectionModelBase(AppMainModel mainModel) : base(mainModel)
		{
		}

		public event Action<AssetSelectionModelItemData> AssetSelectionChanged;

		/// <summary>
		/// The last selection published; null when none (e.g. after leaving the trade page).
		/// </summary>
		public AssetSelectionModelItemData CurrentSelection { get; private set; }

		/// <summary>
		/// Publishes the selection for the position being prepared; null clears it.
		/// </summary>
		public void SelectForCurrentPosition(AssetSelectionModelItemData item)
		{
			CurrentSelection = item;
			if (AssetSelectionChanged != null)
			{
				AssetSelectionChanged(item);
			}
		}
	}
}
