/*
 * Lays out one key-and-value row: the caption fills the left half, the value label the right half
 * (right-aligned), and the separator image lies along the row's bottom edge across the full width.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A caption and a value side by side (a key and value of a details row), with a separator
	/// line under them.
	/// </summary>
	public class GUIAlignedLabel : GUILayoutPanel
	{
		private const float LabelShare = 0.5f;

		public GUILabel mLabel;

		public GUIImage mSeprator;

		public GUIAlignedLabel(PrivotiaApplicationBase app, string name, string captionTerm, string layoutName) : base(app, name, layoutName)
		{
			// Added first, so the separator draws below both labels.
			AddChild(mSeprator = new GUIImage(app, string.Empty, app.Resources.SpriteSheetCommon.Unity_Image_Popup_Hor_Sep.Name));
			mSeprator.HorizontalStretch = true;
			AddChild(mLabel = new GUILabel(app, string.Empty, string.Empty, app.Resources.DefaultFont));
			mLabel.SetResourceText(captionTerm);
			mLabel.Alignment = TextAnchor.MiddleLeft;
			AddChild(InnerComponent = new GUILabel(app, string.Empty, string.Empty, app.Resources.DefaultFont));
			InnerComponent.Alignment = TextAnchor.MiddleRight;
		}

		public GUILabel InnerComponent { get; private set; }

		protected override void LayoutChildren()
		{
			Rect label = Position;
			// For example, a 600-wide row puts the caption at 0–300 and the value at 300–600.
			label.width = Position.width * LabelShare;
			mLabel.OnLayout(label);
			Rect value = Position;
			value.xMin = label.xMax;
			InnerComponent.OnLayout(value);
			Rect line = Position;
			// The line's height is the scaled 2-unit height, but never under 1.
			line.yMin = Position.yMax - Mathf.Max(1f, Game.ResourceManager.AdjustDimention(2f));
			mSeprator.OnLayout(line);
		}
	}
}
