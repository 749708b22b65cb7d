/*
 * A modal view that adds no members of its own.
 */
namespace AssemblyCSharp
{
	public interface IEventModalView : IModalView
	{
	}
}
