using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A vertical list of rows that scrolls by dragging and by the mouse wheel. Each row is as wide
	/// as the list; its height is its own (IScrollListHeight), else its design aspect ratio at the
	/// list's width. Rows hidden by the filter (FilterData), invisible rows and closed collapsible
	/// rows (IScrollListCollapseable, closed until ToogleCollapse opens them) take no space. A
	/// click on a row that the row itself does not use raises OnItemSelected. LastItemVisible is
	/// raised once when the last row comes into view (paging) until ResetLastItemEvent re-arms it.
	/// The list is also the drop-down of a combo box, popped over the screen.
	/// </summary>
	public class GUIScrollList : GUIComponent, IEnumerable<GUIComponent>
	{
		/// <summary>
		/// Given to the Filter handlers for each row: set Value to true to hide the row.
		/// </summary>
		public class FilterItemResult
		{
			public GUIComponent Component;
			public bool Value;
		}

		private class PendingCollapse
		{
			public GUIComponent Item;
			public bool Open;
			public float Time;
		}

		/// <summary>
		/// Design height of a row that has no design size of its own (a plain label row).
		/// </summary>
		private const float DefaultRowHeight = 40f;

		/// <summary>
		/// How far (in design pixels) a press must move before it scrolls instead of clicking.
		/// </summary>
		private const float DragThreshold = 8f;

		private static Rect? sCurrentClipRect;

		private List<GUIComponent> mItems = new List<GUIComponent>();
		private List<Rect> mRows = new List<Rect>();
		private HashSet<GUIComponent> mOpen = new HashSet<GUIComponent>();
		private List<PendingCollapse> mPending = new List<PendingCollapse>();
		private float mScroll;
		private float mContentHeight;
		private bool mRowsDirty;
		private bool mLastItemArmed = true;
		private bool mPressed;
		private bool mDragging;
		private Vector2 mPressPosition;
		private float mPressScroll;
		private GUIImage mBackground;

		public GUIScrollList(PrivotiaApplicationBase app, string name) : base(app, name)
		{
		}

		public event EventHandler<GameItemSelectedEventArgs> OnItemSelected;

		/// <summary>
		/// Asked for each row by InvokeFilter.
		/// </summary>
		public event Action<FilterItemResult> Filter;

		/// <summary>
		/// Raised once when the last row is in view; ResetLastItemEvent allows the next one.
		/// </summary>
		public event Action LastItemVisible;

		/// <summary>
		/// The view rect of the list whose rows are being drawn, else null; a row's drawing can clip
		/// itself to it.
		/// </summary>
		public static Rect? CurrentClipRect
		{
			get { return sCurrentClipRect; }
		}

		public int Count
		{
			get { return mItems.Count; }
		}

		/// <summary>
		/// How far the rows are scrolled up, in screen pixels; kept between 0 and the part of the
		/// rows that does not fit.
		/// </summary>
		public float ScrollAmount
		{
			get { return mScroll; }
			set
			{
				mScroll = value;
				ClampScroll();
				PlaceRows();
			}
		}

		/// <summary>
		/// Any movement of a press scrolls the list (no threshold to tell a click from a drag).
		/// </summary>
		public bool EnterDrag { get; set; }

		/// <summary>
		/// Drawn behind the rows (a combo box's drop-down); null draws none.
		/// </summary>
		internal string BackgroundDrawableName
		{
			get { return mBackground == null ? null : mBackground.DrawableName; }
			set { GUIImage.SetBackground(Game, ref mBackground, value); }
		}

		/// <summary>
		/// The height all shown rows would take at the given width.
		/// </summary>
		internal float MeasureContent(float width)
		{
			float height = 0f;
			foreach (GUIComponent item in mItems)
			{
				if (IsShown(item))
				{
					height += RowHeight(item, width);
				}
			}
			return height;
		}

		/// <summary>
		/// Scrolls so the row is at the top of the view (as far as the rows allow).
		/// </summary>
		internal void ScrollTo(GUIComponent item)
		{
			if (mRowsDirty)
			{
				LayoutRows();
			}
			int index = mItems.IndexOf(item);
			if (index >= 0 && index < mRows.Count)
			{
				ScrollAmount = mRows[index].y;
			}
		}

		/// <summary>
		/// The row's index, -1 when it is not in the list.
		/// </summary>
		internal int IndexOf(GUIComponent item)
		{
			return mItems.IndexOf(item);
		}

		public GUIComponent GetItem(int index)
		{
			return mItems[index];
		}

		public void AddItem(GUIComponent item)
		{
			AddItem(item, true);
		}

		/// <summary>
		/// Appends a row; relayout lays the rows out at once, else at the next update.
		/// </summary>
		public void AddItem(GUIComponent item, bool relayout)
		{
			Attach(item);
			RowsChanged(relayout);
		}

		public void AddItems(List<GUIComponent> items)
		{
			AddItems(items, true);
		}

		public void AddItems(List<GUIComponent> items, bool relayout)
		{
			foreach (GUIComponent item in items)
			{
				Attach(item);
			}
			RowsChanged(relayout);
		}

		/// <summary>
		/// Replaces all rows and scrolls back to the top.
		/// </summary>
		public void SetItems(IEnumerable<GUIComponent> items, bool relayout)
		{
			DetachAll();
			foreach (GUIComponent item in items)
			{
				Attach(item);
			}
			mScroll = 0;
			RowsChanged(relayout);
		}

		public void RemoveAt(int index)
		{
			RemoveAt(index, true);
		}

		public void RemoveAt(int index, bool relayout)
		{
			GUIComponent item = mItems[index];
			mItems.RemoveAt(index);
			Detach(item);
			RowsChanged(relayout);
		}

		public void Clear()
		{
			Clear(true);
		}

		public void Clear(bool relayout)
		{
			DetachAll();
			mScroll = 0;
			RowsChanged(relayout);
		}

		/// <summary>
		/// Opens a closed collapsible row or closes an open one; returns the new state (true =
		/// open). Other rows are left as they are (false).
		/// </summary>
		public bool ToogleCollapse(GUIComponent item)
		{
			if (!(item is IScrollListCollapseable))
			{
				return false;
			}
			bool open = !IsOpen(item);
			SetCollapse(item, open);
			return open;
		}

		/// <summary>
		/// Brings a collapsible row to the given state (true = open); nothing when it is in it.
		/// </summary>
		public void ToogleCollapse(GUIComponent item, bool open)
		{
			if (!(item is IScrollListCollapseable) || IsOpen(item) == open)
			{
				return;
			}
			SetCollapse(item, open);
		}

		public void ToogleCollapse(int index)
		{
			ToogleCollapse(mItems[index]);
		}

		/// <summary>
		/// Asks the Filter handlers about every row and hides those they mark (FilterData).
		/// </summary>
		public void InvokeFilter()
		{
			foreach (GUIComponent item in mItems)
			{
				FilterItemResult result = new FilterItemResult();
				result.Component = item;
				result.Value = false;
				if (Filter != null)
				{
					Filter(result);
				}
				item.FilterData = result.Value;
			}
			ClampScroll();
			RowsChanged(true);
		}

		public void ResetLastItemEvent()
		{
			mLastItemArmed = true;
		}

		public IEnumerator<GUIComponent> GetEnumerator()
		{
			return new List<GUIComponent>(mItems).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override void OnLayout(Rect newPosition)
		{
			base.OnLayout(newPosition);
			LayoutRows();
		}

		public override void RefreshData()
		{
			base.RefreshData();
			foreach (GUIComponent item in mItems.ToArray())
			{
				item.RefreshData();
			}
		}

		protected override void Update()
		{
			base.Update();
			float now = Time.realtimeSinceStartup;
			foreach (PendingCollapse pending in mPending.ToArray())
			{
				if (now >= pending.Time)
				{
					mPending.Remove(pending);
					FinishCollapse(pending.Item, pending.Open);
				}
			}
			if (mRowsDirty)
			{
				LayoutRows();
			}
			for (int i = 0; i < mItems.Count; i++)
			{
				if (IsShown(mItems[i]))
				{
					mItems[i].DoUpdate();
				}
			}
			CheckLastItem();
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			Event e = Event.current;
			GUIComponent[] items = mItems.ToArray();
			Rect view = Position;
			if (e.type == EventType.Repaint || e.type == EventType.Layout)
			{
				if (mBackground != null && e.type == EventType.Repaint)
				{
					mBackground.Position = view;
					mBackground.DoGUI();
				}
				Rect? outerClip = sCurrentClipRect;
				sCurrentClipRect = view;
				GLRenderer.BeginGroup(view);
				try
				{
					for (int i = 0; i < items.Length && i < mRows.Count; i++)
					{
						if (IsShown(items[i]) && ScreenRow(i).Overlaps(view))
						{
							items[i].DoGUI();
						}
					}
				}
				finally
				{
					GLRenderer.EndGroup();
					sCurrentClipRect = outerClip;
				}
				return;
			}
			HandleInput(e, items, view);
		}

		private void HandleInput(Event e, GUIComponent[] items, Rect view)
		{
			Vector2 mouse = e.mousePosition;
			bool inside = view.Contains(mouse);
			if (e.type == EventType.ScrollWheel)
			{
				if (inside)
				{
					ScrollAmount = mScroll + e.delta.y * Game.ResourceManager.AdjustDimention(DefaultRowHeight);
					e.Use();
				}
				return;
			}
			if (e.type == EventType.MouseDrag && mPressed)
			{
				float threshold = EnterDrag ? 0f : Game.ResourceManager.AdjustDimention(DragThreshold);
				if (!mDragging && Mathf.Abs(mouse.y - mPressPosition.y) > threshold)
				{
					mDragging = true;
				}
				if (mDragging)
				{
					ScrollAmount = mPressScroll - (mouse.y - mPressPosition.y);
					e.Use();
					return;
				}
			}
			if (e.type == EventType.MouseUp && mPressed)
			{
				bool dragged = mDragging;
				mPressed = false;
				mDragging = false;
				if (dragged)
				{
					e.Use();
					return;
				}
			}
			if (e.isMouse && !inside)
			{
				return;
			}
			if (e.type == EventType.MouseDown)
			{
				mPressed = true;
				mDragging = false;
				mPressPosition = mouse;
				mPressScroll = mScroll;
			}
			// The rows take the event first, the topmost (last) first.
			int hit = -1;
			for (int i = Mathf.Min(items.Length, mRows.Count) - 1; i >= 0 && e.type != EventType.Used; i--)
			{
				if (!IsShown(items[i]))
				{
					continue;
				}
				if (e.isMouse)
				{
					if (!ScreenRow(i).Contains(mouse))
					{
						continue;
					}
					hit = i;
				}
				items[i].DoGUI();
			}
			if (e.type == EventType.MouseUp && hit != -1)
			{
				e.Use();
				SelectRow(hit, items[hit]);
			}
			else if (e.type == EventType.MouseDown)
			{
				// A press inside the list is the list's (a drag may follow), not the panels' below.
				e.Use();
			}
		}

		private void SelectRow(int index, GUIComponent item)
		{
			if (OnItemSelected != null)
			{
				OnItemSelected(this, new GameItemSelectedEventArgs(index, item));
			}
		}

		private void Attach(GUIComponent item)
		{
			if (item.Parent is GUILayoutPanel)
			{
				((GUILayoutPanel)item.Parent).RemoveChild(item);
			}
			else if (item.Parent is GUIScrollList && item.Parent != this)
			{
				((GUIScrollList)item.Parent).Remove(item);
			}
			if (mItems.Contains(item))
			{
				mItems.Remove(item);
			}
			item.Parent = this;
			mItems.Add(item);
		}

		private void Remove(GUIComponent item)
		{
			if (mItems.Remove(item))
			{
				Detach(item);
				RowsChanged(false);
			}
		}

		private void Detach(GUIComponent item)
		{
			if (mItems.Contains(item))
			{
				return;
			}
			if (item.Parent == this)
			{
				item.Parent = null;
			}
			mOpen.Remove(item);
			mPending.RemoveAll(p => p.Item == item);
		}

		private void DetachAll()
		{
			GUIComponent[] items = mItems.ToArray();
			mItems.Clear();
			foreach (GUIComponent item in items)
			{
				Detach(item);
			}
		}

		private void RowsChanged(bool relayout)
		{
			if (relayout)
			{
				LayoutRows();
			}
			else
			{
				mRowsDirty = true;
			}
		}

		private bool IsOpen(GUIComponent item)
		{
			return mOpen.Contains(item);
		}

		private void SetCollapse(GUIComponent item, bool open)
		{
			IScrollListCollapseable collapseable = (IScrollListCollapseable)item;
			mPending.RemoveAll(p => p.Item == item);
			float wait = collapseable.CollapseStart(open);
			if (open)
			{
				// Opens at once; the row hears of the end after the time it asked for.
				mOpen.Add(item);
				LayoutRows();
			}
			if (wait > 0f)
			{
				PendingCollapse pending = new PendingCollapse();
				pending.Item = item;
				pending.Open = open;
				pending.Time = Time.realtimeSinceStartup + wait;
				mPending.Add(pending);
			}
			else
			{
				FinishCollapse(item, open);
			}
		}

		private void FinishCollapse(GUIComponent item, bool open)
		{
			if (!open)
			{
				mOpen.Remove(item);
				LayoutRows();
			}
			((IScrollListCollapseable)item).CollapseEnd(open);
		}

		/// <summary>
		/// A row takes space and is drawn when it is visible, not filtered out, and (if
		/// collapsible) open.
		/// </summary>
		private bool IsShown(GUIComponent item)
		{
			if (!item.Visible || item.FilterData)
			{
				return false;
			}
			if (item is IScrollListCollapseable && !mOpen.Contains(item))
			{
				return false;
			}
			return true;
		}

		private float RowHeight(GUIComponent item, float width)
		{
			IScrollListHeight measured = item as IScrollListHeight;
			if (measured != null)
			{
				return measured.GetHeight(width);
			}
			if (item.DefaultSizeX > 0f && item.DefaultSizeY > 0f)
			{
				return GameCommon.GetHeightProportionalStrech(width, new Rect(0, 0, item.DefaultSizeX, item.DefaultSizeY));
			}
			GUILabel label = item as GUILabel;
			if (label != null)
			{
				// A text row: twice the height of a line of its font.
				return Mathf.Max(label.MessureText("Ag").y * 2f, Game.ResourceManager.AdjustDimention(DefaultRowHeight) / 2f);
			}
			return Game.ResourceManager.AdjustDimention(DefaultRowHeight);
		}

		/// <summary>
		/// Works out every row's height and places the rows.
		/// </summary>
		private void LayoutRows()
		{
			mRowsDirty = false;
			mRows.Clear();
			float top = 0f;
			float width = Position.width;
			foreach (GUIComponent item in mItems)
			{
				float height = IsShown(item) ? RowHeight(item, width) : 0f;
				mRows.Add(new Rect(0, top, width, height));
				top += height;
			}
			mContentHeight = top;
			ClampScroll();
			PlaceRows();
		}

		/// <summary>
		/// Moves the rows to the screen for the current scroll, laying out each shown one.
		/// </summary>
		private void PlaceRows()
		{
			for (int i = 0; i < mItems.Count && i < mRows.Count; i++)
			{
				if (IsShown(mItems[i]))
				{
					mItems[i].OnLayout(ScreenRow(i));
				}
			}
		}

		/// <summary>
		/// Where row i is on the screen at the current scroll.
		/// </summary>
		private Rect ScreenRow(int i)
		{
			Rect row = mRows[i];
			return new Rect(Position.x, Position.y + row.y - mScroll, row.width, row.height);
		}

		private void ClampScroll()
		{
			float max = Mathf.Max(0f, mContentHeight - Position.height);
			mScroll = Mathf.Clamp(mScroll, 0f, max);
		}

		private void CheckLastItem()
		{
			if (!mLastItemArmed || !InheritedVisible)
			{
				return;
			}
			for (int i = mItems.Count - 1; i >= 0; i--)
			{
				if (!IsShown(mItems[i]))
				{
					continue;
				}
				if (ScreenRow(i).y < Position.yMax)
				{
					mLastItemArmed = false;
					if (LastItemVisible != null)
					{
						LastItemVisible();
					}
				}
				return;
			}
		}
	}
}
