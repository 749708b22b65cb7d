/*
 * Game selection input; it only needs the one-time Initialize call.
 */
namespace AssemblyCSharp
{
	public interface IGameSelectionInput : IMVCItem
	{
	}
}
