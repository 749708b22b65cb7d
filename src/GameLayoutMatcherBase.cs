using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Common part of the matchers: Match places through Place and remembers the result.
	/// </summary>
	public abstract class GameLayoutMatcherBase : IGameLayoutScreenMatcher
	{
		public bool HasResult { get; private set; }

		public Rect LastDesign { get; private set; }

		public Rect LastScreen { get; private set; }

		public Rect Match(Rect design, Rect parentDesign, Rect parentScreen)
		{
			Rect result = Place(design, parentDesign, parentScreen);
			LastDesign = design;
			LastScreen = result;
			HasResult = true;
			return result;
		}

		public abstract Rect Place(Rect design, Rect parentDesign, Rect parentScreen);

		/// <summary>Screen pixels per design pixel along x.</summary>
		protected static float ScaleX(Rect parentDesign, Rect parentScreen)
		{
			return parentDesign.width > 0 ? parentScreen.width / parentDesign.width : 1f;
		}

		/// <summary>Screen pixels per design pixel along y.</summary>
		protected static float ScaleY(Rect parentDesign, Rect parentScreen)
		{
			return parentDesign.height > 0 ? parentScreen.height / parentDesign.height : 1f;
		}

		/// <summary>The design rect stretched with the parent, each axis on its own.</summary>
		public static Rect Stretch(Rect design, Rect parentDesign, Rect parentScreen)
		{
			float sx = ScaleX(parentDesign, parentScreen);
			float sy = ScaleY(parentDesign, parentScreen);
			return new Rect(parentScreen.x + (design.x - parentDesign.x) * sx,
				parentScreen.y + (design.y - parentDesign.y) * sy,
				design.width * sx,
				design.height * sy);
		}

		/// <summary>
		/// Keeps the design distances to the four edges of the parent, each turned into screen
		/// pixels by toScreen; the child takes the space left in between, never less than none.
		/// </summary>
		protected static Rect KeepEdgeDistances(Rect design, Rect parentDesign, Rect parentScreen, Func<float, float> toScreen)
		{
			float left = toScreen(design.xMin - parentDesign.xMin);
			float right = toScreen(parentDesign.xMax - design.xMax);
			float top = toScreen(design.yMin - parentDesign.yMin);
			float bottom = toScreen(parentDesign.yMax - design.yMax);
			return Rect.MinMaxRect(parentScreen.xMin + left, parentScreen.yMin + top,
				Mathf.Max(parentScreen.xMin + left, parentScreen.xMax - right),
				Mathf.Max(parentScreen.yMin + top, parentScreen.yMax - bottom));
		}
	}
}
