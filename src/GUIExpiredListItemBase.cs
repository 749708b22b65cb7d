using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A row of an expired list: one label a column, named and laid out like the list's captions
	/// ("Unity_Caption_1" ...), over the list's row background when the row is shown on the desk.
	/// </summary>
	public abstract class GUIExpiredListItemBase : GUIFractionLayoutPanel, IScrollListItem
	{
		private GUIImage mBackground;

		protected GUIExpiredListItemBase(PrivotiaApplicationBase app, string layoutName, int columnCount, object tag)
			: base(app, FillName, layoutName)
		{
			Tag = tag;
			AddChildAt(mBackground = new GUIImage(app, FillName, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name), 0f, 0f, 1f, 1f);
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
			mBackground.Visible = false;
			mLabels = new GUILabel[columnCount];
			for (int i = 0; i < columnCount; i++)
			{
				GUILabel label = new GUILabel(app, "Unity_Caption_" + (i + 1), string.Empty, app.Resources.BottomPositionContainerFont);
				label.Alignment = TextAnchor.MiddleCenter;
				label.TextClip = true;
				AddChildAt(label, (float)i / columnCount, 0f, 1f / columnCount, 1f);
				mLabels[i] = label;
			}
		}

		/// <summary>
		/// The column labels, left to right.
		/// </summary>
		protected readonly GUILabel[] mLabels;

		/// <summary>
		/// Rows of the desk's list are drawn on the list's row background.
		/// </summary>
		public void DeclareAsMainView()
		{
			mBackground.Visible = true;
		}
	}
}
