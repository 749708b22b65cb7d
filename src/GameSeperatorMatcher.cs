using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A separator line: stretched along its long side, while its thickness keeps the design
	/// value (at least one pixel) centred on the stretched line.
	/// </summary>
	public class GameSeperatorMatcher : GameLayoutMatcherBase
	{
		public GameSeperatorMatcher()
		{
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			Rect result = Stretch(design, parentDesign, parentScreen);
			Vector2 center = result.center;
			if (design.width <= design.height)
			{
				result.width = Mathf.Max(1f, design.width);
			}
			else
			{
				result.height = Mathf.Max(1f, design.height);
			}
			result.center = center;
			return result;
		}
	}
}
