/*
 * Position data input; it only needs the one-time Initialize call.
 */
namespace AssemblyCSharp
{
	public interface IPositionDataInput : IMVCItem
	{
	}
}
