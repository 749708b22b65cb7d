using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A bar of buttons of which one is selected (tabs, menus). Each IGUIMultiSelectItem makes its
	/// button; they are laid in a row (in a column when the bar is taller than wide). A click on an
	/// enabled button selects it and raises OnItemSelected, as SelectAndInvoke does; setting
	/// SelectedItem only moves the highlight and raises nothing. Buttons whose width follows their
	/// text (IWidthMeasurable) are measured by MeasureAndMatcher; the others keep their design
	/// proportions and are squeezed to fit, or, with Wrap, continue on a new row.
	/// </summary>
	public class GUIMultiSelect : GUILayoutPanel
	{
		private List<IGUIMultiSelectItem> mItems = new List<IGUIMultiSelectItem>();
		private List<GUIComponent> mComponents = new List<GUIComponent>();
		private string mSelectedItem;

		public GUIMultiSelect(PrivotiaApplicationBase app, string name, IGUIMultiSelectItem[] items) : base(app, name)
		{
			SetItems(items);
		}

		public event EventHandler<MultiSelectItemSelectedEventArgs> OnItemSelected;

		/// <summary>
		/// Items that do not fit in one row continue on the next.
		/// </summary>
		public bool Wrap { get; set; }

		/// <summary>
		/// The selected item's id, null for none. Setting it only moves the highlight.
		/// </summary>
		public string SelectedItem
		{
			get { return mSelectedItem; }
			set
			{
				mSelectedItem = value;
				for (int i = 0; i < mItems.Count; i++)
				{
					IGUIToogleClickable toogle = mComponents[i] as IGUIToogleClickable;
					if (toogle != null)
					{
						toogle.Toogle(mItems[i].Id == value);
					}
				}
			}
		}

		/// <summary>
		/// Selects the item and raises OnItemSelected; an unknown id does nothing.
		/// </summary>
		public void SelectAndInvoke(string id)
		{
			SelectAndInvoke(IndexOf(id));
		}

		/// <summary>
		/// Selects the item at the index and raises OnItemSelected; an index out of the items does
		/// nothing.
		/// </summary>
		public void SelectAndInvoke(int index)
		{
			if (index < 0 || index >= mItems.Count)
			{
				return;
			}
			string id = mItems[index].Id;
			SelectedItem = id;
			if (OnItemSelected != null)
			{
				OnItemSelected(this, new MultiSelectItemSelectedEventArgs(id, index));
			}
		}

		/// <summary>
		/// A disabled item is dimmed and takes no clicks.
		/// </summary>
		public void SetEnabled(string id, bool enabled)
		{
			GUIComponent component = GetItem(id);
			if (component == null)
			{
				return;
			}
			IGUIDisable disable = component as IGUIDisable;
			if (disable != null)
			{
				disable.SetEnabled(enabled);
			}
			else
			{
				component.SetEnabled(enabled);
				component.Alpha = enabled ? 1f : 0.3f;
			}
		}

		/// <summary>
		/// The button shown for the item, or null.
		/// </summary>
		public GUIComponent GetItem(string id)
		{
			int index = IndexOf(id);
			return index == -1 ? null : mComponents[index];
		}

		/// <summary>
		/// Replaces the items; the selection stays when its id is still there.
		/// </summary>
		public void ResetItems(IGUIMultiSelectItem[] items)
		{
			foreach (GUIComponent component in mComponents)
			{
				RemoveChild(component);
			}
			SetItems(items);
			if (IndexOf(mSelectedItem) == -1)
			{
				mSelectedItem = null;
			}
			SelectedItem = mSelectedItem;
			LayoutChildren();
		}

		/// <summary>
		/// The rect around the shown buttons (the panel's position when there are none).
		/// </summary>
		public Rect BoundComponents()
		{
			bool any = false;
			Rect bounds = Position;
			foreach (GUIComponent component in mComponents)
			{
				if (!component.Visible)
				{
					continue;
				}
				Rect r = component.Position;
				bounds = any ? Rect.MinMaxRect(Mathf.Min(bounds.xMin, r.xMin), Mathf.Min(bounds.yMin, r.yMin),
					Mathf.Max(bounds.xMax, r.xMax), Mathf.Max(bounds.yMax, r.yMax)) : r;
				any = true;
			}
			return bounds;
		}

		/// <summary>
		/// The buttons are placed by the bar itself, not by a layout.
		/// </summary>
		protected override void CheckChildName(GUIComponent child)
		{
		}

		protected override void LayoutChildren()
		{
			List<GUIComponent> shown = new List<GUIComponent>();
			foreach (GUIComponent component in mComponents)
			{
				if (component.Visible)
				{
					shown.Add(component);
				}
			}
			if (shown.Count == 0)
			{
				return;
			}
			bool vertical = Position.height > Position.width;
			if (!vertical && AllMeasurable(shown))
			{
				LayoutMeasured(shown);
				return;
			}
			float across = vertical ? Position.width : Position.height;
			float available = vertical ? Position.height : Position.width;
			float[] lengths = new float[shown.Count];
			float total = 0f;
			for (int i = 0; i < shown.Count; i++)
			{
				lengths[i] = NaturalLength(shown[i], across, available / shown.Count, vertical);
				total += lengths[i];
			}
			if (total > available && Wrap && !vertical)
			{
				int rows = Mathf.CeilToInt(total / available);
				float scale = 1f / rows;
				for (int i = 0; i < lengths.Length; i++)
				{
					lengths[i] *= scale;
				}
				PlaceRows(shown, lengths, Position.height * scale);
				return;
			}
			if (total > available)
			{
				for (int i = 0; i < lengths.Length; i++)
				{
					lengths[i] *= available / total;
				}
			}
			float offset = 0f;
			for (int i = 0; i < shown.Count; i++)
			{
				Rect r = vertical
					? new Rect(Position.x, Position.y + offset, Position.width, lengths[i])
					: new Rect(Position.x + offset, Position.y, lengths[i], Position.height);
				offset += lengths[i];
				shown[i].OnLayout(r);
			}
		}

		private void SetItems(IGUIMultiSelectItem[] items)
		{
			mItems.Clear();
			mComponents.Clear();
			foreach (IGUIMultiSelectItem item in items)
			{
				GUIComponent component = item.CreateComponent(Game);
				IGUIClickable clickable = component as IGUIClickable;
				if (clickable != null)
				{
					clickable.OnClickWithArgs += ItemClicked;
				}
				mItems.Add(item);
				mComponents.Add(component);
				AddChild(component);
			}
		}

		private void ItemClicked(object sender, EventArgs e)
		{
			int index = mComponents.IndexOf(sender as GUIComponent);
			if (index == -1 || !mComponents[index].Enabled)
			{
				return;
			}
			SelectAndInvoke(index);
		}

		private int IndexOf(string id)
		{
			for (int i = 0; i < mItems.Count; i++)
			{
				if (mItems[i].Id == id)
				{
					return i;
				}
			}
			return -1;
		}

		private static bool AllMeasurable(List<GUIComponent> components)
		{
			foreach (GUIComponent component in components)
			{
				if (!(component is IWidthMeasurable))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Buttons side by side at their measured widths. When they are too wide for the bar, with
		/// Wrap a button that would pass the right edge starts a new row below, else all are
		/// narrowed alike.
		/// </summary>
		private void LayoutMeasured(List<GUIComponent> shown)
		{
			IWidthMeasurable[] measurables = new IWidthMeasurable[shown.Count];
			for (int i = 0; i < shown.Count; i++)
			{
				measurables[i] = (IWidthMeasurable)shown[i];
			}
			MeasureAndMatcher matcher = new MeasureAndMatcher(Game);
			if (!matcher.Match(Position, measurables, 0f))
			{
				return;
			}
			float[] lengths = new float[shown.Count];
			float total = 0f;
			for (int i = 0; i < shown.Count; i++)
			{
				lengths[i] = matcher.Result[i].width;
				total += lengths[i];
			}
			if (total <= Position.width)
			{
				for (int i = 0; i < shown.Count; i++)
				{
					shown[i].OnLayout(matcher.Result[i]);
				}
				return;
			}
			if (Wrap)
			{
				PlaceRows(shown, lengths, Position.height);
				return;
			}
			// Too wide for the bar: every button is narrowed alike.
			float x = Position.x;
			for (int i = 0; i < shown.Count; i++)
			{
				float width = lengths[i] * Position.width / total;
				shown[i].OnLayout(new Rect(x, Position.y, width, Position.height));
				x += width;
			}
		}

		/// <summary>
		/// Fills rows of the given height left to right, starting a new row when the next button
		/// would pass the right edge.
		/// </summary>
		private void PlaceRows(List<GUIComponent> shown, float[] lengths, float rowHeight)
		{
			float x = Position.x;
			float y = Position.y;
			for (int i = 0; i < shown.Count; i++)
			{
				if (x > Position.x && x + lengths[i] > Position.xMax)
				{
					x = Position.x;
					y += rowHeight;
				}
				shown[i].OnLayout(new Rect(x, y, lengths[i], rowHeight));
				x += lengths[i];
			}
		}

		/// <summary>
		/// A button's length along the bar: its design proportions at the bar's thickness, else an
		/// equal share.
		/// </summary>
		private static float NaturalLength(GUIComponent component, float across, float share, bool vertical)
		{
			float w = component.DefaultSizeX;
			float h = component.DefaultSizeY;
			if (w <= 0f || h <= 0f)
			{
				return share;
			}
			return vertical ? across * h / w : across * w / h;
		}
	}
}
