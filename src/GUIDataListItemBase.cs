namespace AssemblyCSharp
{
	/// <summary>
	/// A scroll list row that owns a detail row placed after it in the same list: SetCollapseItem
	/// links the two, and the list opens the detail row at CollapseIndex when this row is clicked.
	/// UpdateBgColor marks the row while its detail row is open.
	/// </summary>
	public abstract class GUIDataListItemBase : GUILayoutPanel, IScrollListCollapseItem
	{
		private GUIImage mBackground;
		private int mCollapseIndex = -1;

		protected GUIDataListItemBase(PrivotiaApplicationBase app, string name, string layoutName) : base(app, name, layoutName)
		{
			AddChild(mBackground = new GUIImage(app, FillName, app.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name));
			mBackground.HorizontalStretch = true;
			mBackground.VerticalStretch = true;
		}

		/// <summary>
		/// The list index of the detail row, -1 while there is none.
		/// </summary>
		public int CollapseIndex
		{
			get { return mCollapseIndex; }
		}

		/// <summary>
		/// Makes the item this row's detail row, at the given index of the list.
		/// </summary>
		public void SetCollapseItem(GUIDataListCollapseItemBase item, int collapseIndex)
		{
			item.Parent = this;
			mCollapseIndex = collapseIndex;
		}

		/// <summary>
		/// The highlighted background while selected (its detail row open), the plain one else.
		/// </summary>
		public void UpdateBgColor(bool selected)
		{
			mBackground.DrawableName = selected
				? Game.Resources.SpriteSheetCommon.Unity_Field_Highlighted.Name
				: Game.Resources.SpriteSheetCommon.Unity_List_Item_Position.Name;
		}
	}
}
