using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Stacks its showing children in add order, top to bottom (left to right when Horizontal),
	/// each across the panel's whole width (height). A row keeps its design proportions: its
	/// height follows the panel's width. Proportional rows share the panel's height instead, in
	/// the ratio of their design heights. Rows without a design size share the space the others
	/// leave. Hidden rows take no space. Children need no layout element.
	/// </summary>
	public class GUIListPanel : GUILayoutPanel
	{
		private string mShownRows = string.Empty;

		public GUIListPanel(PrivotiaApplicationBase app, string name)
			: base(app, name, null)
		{
		}

		public bool Horizontal { get; set; }

		public bool Proportional { get; set; }

		protected override void CheckChildName(GUIComponent child)
		{
		}

		/// <summary>
		/// Without a place in a layout: its shown rows' design sizes, stacked (side by side when Horizontal).
		/// </summary>
		protected override Vector2 DefaultSize
		{
			get
			{
				Vector2 size = base.DefaultSize;
				if (size.x > 0f && size.y > 0f)
				{
					return size;
				}
				float along = 0f, across = 0f;
				foreach (GUIComponent row in ShownRows())
				{
					along += Horizontal ? row.DefaultSizeX : row.DefaultSizeY;
					across = Mathf.Max(across, Horizontal ? row.DefaultSizeY : row.DefaultSizeX);
				}
				return Horizontal ? new Vector2(along, across) : new Vector2(across, along);
			}
		}

		internal override void PlaceChild(GUIComponent child)
		{
			LayoutChildren();
		}

		protected override void LayoutChildren()
		{
			List<GUIComponent> rows = ShownRows();
			mShownRows = Signature(rows);
			float available = Horizontal ? Position.width : Position.height;
			float[] lengths = new float[rows.Count];
			float total = 0f;
			int unsized = 0;
			for (int i = 0; i < rows.Count; i++)
			{
				lengths[i] = RowLength(rows[i]);
				if (lengths[i] < 0f)
				{
					unsized++;
				}
				else
				{
					total += lengths[i];
				}
			}
			if (Proportional && total > 0f)
			{
				float scale = unsized == 0 ? available / total : Mathf.Min(1f, available / total);
				for (int i = 0; i < lengths.Length; i++)
				{
					if (lengths[i] >= 0f)
					{
						lengths[i] = lengths[i] * scale;
					}
				}
				total *= scale;
			}
			// Rows without a design size share what the others leave.
			float share = unsized > 0 ? Mathf.Max(0f, available - total) / unsized : 0f;
			float offset = 0f;
			for (int i = 0; i < rows.Count; i++)
			{
				float length = lengths[i] < 0f ? share : lengths[i];
				Rect r = Horizontal
					? new Rect(Position.x + offset, Position.y, length, Position.height)
					: new Rect(Position.x, Position.y + offset, Position.width, length);
				offset += length;
				rows[i].OnLayout(r);
			}
		}

		protected override void Update()
		{
			// A row shown or hidden since the last layout moves the rows after it.
			if (Signature(ShownRows()) != mShownRows)
			{
				LayoutChildren();
			}
			base.Update();
		}

		/// <summary>
		/// The row's extent along the stacking direction: its design proportions applied to the
		/// panel's extent across it (the design extent itself when Proportional); a label's text
		/// extent; -1 for a row without a design size.
		/// </summary>
		private float RowLength(GUIComponent row)
		{
			float along = Horizontal ? row.DefaultSizeX : row.DefaultSizeY;
			float across = Horizontal ? row.DefaultSizeY : row.DefaultSizeX;
			if (along <= 0f)
			{
				GUILabel label = row as GUILabel;
				if (label == null)
				{
					return -1f;
				}
				Vector2 size = label.MessureText(label.Text);
				return Horizontal ? size.x : size.y;
			}
			if (Proportional)
			{
				return along;
			}
			if (across > 0f)
			{
				return along * (Horizontal ? Position.height : Position.width) / across;
			}
			return Game.ResourceManager.AdjustDimention(along);
		}

		private List<GUIComponent> ShownRows()
		{
			List<GUIComponent> rows = new List<GUIComponent>();
			foreach (GUIComponent child in Children)
			{
				if (child.Visible && child.PopupInfo == null)
				{
					rows.Add(child);
				}
			}
			return rows;
		}

		private static string Signature(List<GUIComponent> rows)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (GUIComponent row in rows)
			{
				sb.Append(row.GetHashCode()).Append(',');
			}
			return sb.ToString();
		}
	}
}
