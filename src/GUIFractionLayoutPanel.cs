using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A layout panel whose children may also be placed by a share of the panel: a child added
	/// with AddChildAt takes its element of the layout document when the document has one, else
	/// the given fractions of the panel (x, y, width, height from 0 to 1).
	/// </summary>
	public class GUIFractionLayoutPanel : GUILayoutPanel
	{
		private Dictionary<GUIComponent, Rect> mFractions = new Dictionary<GUIComponent, Rect>();

		public GUIFractionLayoutPanel(PrivotiaApplicationBase app, string name, string layoutName)
			: base(app, name, layoutName)
		{
		}

		/// <summary>
		/// Adds the child, placed by its layout element or else by the fractions given.
		/// </summary>
		protected void AddChildAt(GUIComponent child, float x, float y, float width, float height)
		{
			mFractions[child] = new Rect(x, y, width, height);
			AddChild(child);
		}

		protected override void CheckChildName(GUIComponent child)
		{
			if (mFractions.ContainsKey(child))
			{
				return;
			}
			base.CheckChildName(child);
		}

		internal override void PlaceChild(GUIComponent child)
		{
			Rect fraction;
			Rect design;
			if (mFractions.TryGetValue(child, out fraction) && (IsFill(child.Name) || !TryGetDesignRect(child, out design)))
			{
				Rect position = Position;
				Rect screen = new Rect(position.x + fraction.x * position.width, position.y + fraction.y * position.height,
				                       fraction.width * position.width, fraction.height * position.height);
				child.DesignSize = new Vector2(screen.width, screen.height);
				child.OnLayout(screen);
				return;
			}
			base.PlaceChild(child);
		}
	}
}
