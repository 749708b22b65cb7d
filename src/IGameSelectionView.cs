/*
 * Game selection view, opened and closed like any other view.
 */
namespace AssemblyCSharp
{
	public interface IGameSelectionView : IViewBase
	{
	}
}
