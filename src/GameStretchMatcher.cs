using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Stretches the design rect with the parent: x and width follow the parent's width, y and
	/// height its height. This is also how a child is placed when no matcher is set.
	/// </summary>
	public class GameStretchMatcher : GameLayoutMatcherBase
	{
		public GameStretchMatcher()
		{
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			return Stretch(design, parentDesign, parentScreen);
		}
	}
}
