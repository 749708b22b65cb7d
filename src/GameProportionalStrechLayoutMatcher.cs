using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Stretches like GameStretchMatcher, then keeps the design aspect ratio: the rect shrinks
	/// along the longer side to the design proportions and stays centred where the stretched rect
	/// was.
	/// </summary>
	public class GameProportionalStrechLayoutMatcher : GameLayoutMatcherBase
	{
		public GameProportionalStrechLayoutMatcher()
		{
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			Rect stretched = Stretch(design, parentDesign, parentScreen);
			if (design.width <= 0 || design.height <= 0)
			{
				return stretched;
			}
			float scale = Mathf.Min(stretched.width / design.width, stretched.height / design.height);
			Rect result = new Rect(0, 0, design.width * scale, design.height * scale);
			result.center = stretched.center;
			return result;
		}
	}
}
