/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace AssemblyCSharp
{
	public class GUICommon
	{
		public GUICommon ()
		{
		}
		
	}
}
