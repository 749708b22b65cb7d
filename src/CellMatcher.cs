using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// One cell of a horizontal grid: the parent's width is split into TotalCells equal cells and
	/// the child takes cell Index; a cell at or past ActiveCells gets no width. The vertical extent
	/// is stretched from the design.
	/// </summary>
	public class CellMatcher : GameLayoutMatcherBase
	{
		public CellMatcher()
		{
			TotalCells = 1;
			ActiveCells = 1;
		}

		public int TotalCells { get; set; }

		public int ActiveCells { get; set; }

		public int Index { get; set; }

		public override Rect Place(Rect design, Rect parentDesign, Rect parentScreen)
		{
			Rect stretched = Stretch(design, parentDesign, parentScreen);
			float cellWidth = TotalCells > 0 ? parentScreen.width / TotalCells : 0f;
			float width = Index < ActiveCells ? cellWidth : 0f;
			return new Rect(parentScreen.x + cellWidth * Index, stretched.y, width, stretched.height);
		}
	}
}
