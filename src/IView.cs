/*
 * Adds no members to IViewBase; IDataView builds on it.
 */
namespace AssemblyCSharp
{
	public interface IView : IViewBase
	{
	}
}
