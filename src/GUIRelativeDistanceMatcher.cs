using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Keeps the child's design distances to the four edges of the parent, scaled with the parent
	/// itself (the smaller of its two scale factors); the child takes the space left in between.
	/// </summary>
	public class GUIRelativeDistanceMatcher : GameLayoutMatcherBase
	{
		private PrivotiaApplicationBase mApp;

		public GUIRelativeDistanceMatcher(PrivotiaApplicationBase app)
		{
			mApp = app;
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			float scale = Mathf.Min(ScaleX(parentDesign, parentScreen), ScaleY(parentDesign, parentScreen));
			float left = (design.xMin - parentDesign.xMin) * scale;
			float right = (parentDesign.xMax - design.xMax) * scale;
			float top = (design.yMin - parentDesign.yMin) * scale;
			float bottom = (parentDesign.yMax - design.yMax) * scale;
			return Rect.MinMaxRect(parentScreen.xMin + left, parentScreen.yMin + top,
				Mathf.Max(parentScreen.xMin + left, parentScreen.xMax - right),
				Mathf.Max(parentScreen.yMin + top, parentScreen.yMax - bottom));
		}
	}
}
