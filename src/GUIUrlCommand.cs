/*
 * Declares a class with only an empty parameterless constructor and no state.
 */
namespace AssemblyCSharp
{
	public class GUIUrlCommand
	{
		public GUIUrlCommand ()
		{
		}
	}
}
