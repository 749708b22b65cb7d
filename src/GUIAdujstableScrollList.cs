/*
 * Declares an empty class that holds no state and has only a parameterless constructor.
 */
using UnityEngine;


namespace AssemblyCSharp
{
	public class GUIAdujstableScrollList
	{
		public GUIAdujstableScrollList ()
		{
		}
	}
}
