namespace AssemblyCSharp
{
	/// <summary>
	/// One asset at a time, chosen in the desk's asset list.
	/// </summary>
	public class AppSingleAssetSelectionModel : AppAssetSelectionModelBase
	{
		private IAssetSelectionInput mInput;

		public AppSingleAssetSelectionModel(AppMainModel mainModel, IAssetSelectionView view, IAssetSelectionInput input) : base(mainModel)
		{
			this.mInput = input;
		}

		/// <summary>
		/// Every asset the list selects (or the empty selection with its reason) is published.
		/// </summary>
		public override void InnerInitialize()
		{
			GUIAssetTypeContainer list = mInput as GUIAssetTypeContainer;
			if (list != null)
			{
				list.AssetSelected += SelectForCurrentPosition;
			}
		}
	}
}
