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
			return KeepEdgeDistances(design, parentDesign, parentScreen, distance => distance * scale);
		}
	}
}
