/*
 * A data view of T that adds no members of its own.
 */
namespace AssemblyCSharp
{
	public interface IReloadableDataView<T> : IDataView<T>
	{
	}
}
