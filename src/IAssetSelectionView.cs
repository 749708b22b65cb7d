/*
 * Asset selection view, opened and closed like any other view.
 */
namespace AssemblyCSharp
{
	public interface IAssetSelectionView : IViewBase
	{
	}
}
