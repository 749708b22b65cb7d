using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Keeps the child's design distance from an anchor point of the parent: the anchor is given
	/// in parent fractions ((0,0) top left, (1,1) bottom right). Distance and size are scaled
	/// uniformly, by the smaller of the parent's two scale factors so the child fits, or with
	/// scaleToFill by the larger one.
	/// </summary>
	public class GameCustomAnchorMatcher : GameLayoutMatcherBase
	{
		private Vector2 mAnchor;
		private bool mScaleToFill;

		public GameCustomAnchorMatcher(Vector2 anchor)
			: this(anchor, false)
		{
		}

		public GameCustomAnchorMatcher(Vector2 anchor, bool scaleToFill)
		{
			mAnchor = anchor;
			mScaleToFill = scaleToFill;
		}

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			float sx = ScaleX(parentDesign, parentScreen);
			float sy = ScaleY(parentDesign, parentScreen);
			float scale = mScaleToFill ? Mathf.Max(sx, sy) : Mathf.Min(sx, sy);
			float designAnchorX = parentDesign.x + parentDesign.width * mAnchor.x;
			float designAnchorY = parentDesign.y + parentDesign.height * mAnchor.y;
			float screenAnchorX = parentScreen.x + parentScreen.width * mAnchor.x;
			float screenAnchorY = parentScreen.y + parentScreen.height * mAnchor.y;
			return new Rect(screenAnchorX + (design.x - designAnchorX) * scale,
				screenAnchorY + (design.y - designAnchorY) * scale,
				design.width * scale,
				design.height * scale);
		}
	}
}
