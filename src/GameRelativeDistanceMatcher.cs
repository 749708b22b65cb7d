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
			return KeepEdgeDistances(design, parentDesign, parentScreen, mResourceManager.AdjustDimention);
		}
	}
}
