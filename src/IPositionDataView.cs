/*
 * Position data view, opened and closed like any other view.
 */
namespace AssemblyCSharp
{
	public interface IPositionDataView : IViewBase
	{
	}
}
