using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Keeps the child's design distances to the four edges of the parent, scaled for the device
	/// (ResourceManager.AdjustDimention); the child takes the space left in between.
	/// </summary>
	public class GameRelativeDistanceMatcher : GameLayoutMatcherBase
	{
		private GameResourceManager mResourceManager;

		public GameRelativeDistanceMatcher(GameResourceManager resourceManager)
		{
			mResourceManager = resourceManager;
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			float left = mResourceManager.AdjustDimention(design.xMin - parentDesign.xMin);
			float right = mResourceManager.AdjustDimention(parentDesign.xMax - design.xMax);
			float top = mResourceManager.AdjustDimention(design.yMin - parentDesign.yMin);
			float bottom = mResourceManager.AdjustDimention(parentDesign.yMax - design.yMax);
			return Rect.MinMaxRect(parentScreen.xMin + left, parentScreen.yMin + top,
				Mathf.Max(parentScreen.xMin + left, parentScreen.xMax - right),
				Mathf.Max(parentScreen.yMin + top, parentScreen.yMax - bottom));
		}
	}
}
