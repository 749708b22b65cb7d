using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Places each edge of the child with its own matcher: top, left, right, bottom. When an edge's
	/// matcher has already placed another component, the edge follows that component's last rect:
	/// it keeps its design distance to the nearest edge of that rect. So a panel whose design sits
	/// between two others stays between them, and one with the same design rect covers the same
	/// area. An edge matcher that placed nothing yet places the child itself and gives its edge.
	/// </summary>
	public class AppDeskMatcher : GameLayoutMatcherBase
	{
		private IGameLayoutScreenMatcher mTop;
		private IGameLayoutScreenMatcher mLeft;
		private IGameLayoutScreenMatcher mRight;
		private IGameLayoutScreenMatcher mBottom;

		public AppDeskMatcher(IGameLayoutScreenMatcher top, IGameLayoutScreenMatcher left, IGameLayoutScreenMatcher right, IGameLayoutScreenMatcher bottom)
		{
			mTop = top;
			mLeft = left;
			mRight = right;
			mBottom = bottom;
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			float sx = ScaleX(parentDesign, parentScreen);
			float sy = ScaleY(parentDesign, parentScreen);
			float top = VerticalEdge(mTop, design.yMin, design, parentDesign, parentScreen, sy, true);
			float left = HorizontalEdge(mLeft, design.xMin, design, parentDesign, parentScreen, sx, true);
			float right = HorizontalEdge(mRight, design.xMax, design, parentDesign, parentScreen, sx, false);
			float bottom = VerticalEdge(mBottom, design.yMax, design, parentDesign, parentScreen, sy, false);
			return Rect.MinMaxRect(left, top, Mathf.Max(left, right), Mathf.Max(top, bottom));
		}

		private bool Follows(IGameLayoutScreenMatcher matcher)
		{
			return matcher != this && matcher.HasResult;
		}

		private float HorizontalEdge(IGameLayoutScreenMatcher matcher, float designEdge, Rect design, Rect parentDesign, Rect parentScreen, float scale, bool min)
		{
			if (Follows(matcher))
			{
				return Follow(designEdge, matcher.LastDesign.xMin, matcher.LastDesign.xMax,
					matcher.LastScreen.xMin, matcher.LastScreen.xMax, scale);
			}
			Rect placed = matcher.Place(design, parentDesign, parentScreen);
			return min ? placed.xMin : placed.xMax;
		}

		private float VerticalEdge(IGameLayoutScreenMatcher matcher, float designEdge, Rect design, Rect parentDesign, Rect parentScreen, float scale, bool min)
		{
			if (Follows(matcher))
			{
				return Follow(designEdge, matcher.LastDesign.yMin, matcher.LastDesign.yMax,
					matcher.LastScreen.yMin, matcher.LastScreen.yMax, scale);
			}
			Rect placed = matcher.Place(design, parentDesign, parentScreen);
			return min ? placed.yMin : placed.yMax;
		}

		private static float Follow(float designEdge, float designMin, float designMax, float screenMin, float screenMax, float scale)
		{
			if (Mathf.Abs(designEdge - designMin) <= Mathf.Abs(designEdge - designMax))
			{
				return screenMin + (designEdge - designMin) * scale;
			}
			return screenMax + (designEdge - designMax) * scale;
		}
	}
}
