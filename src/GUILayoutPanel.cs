using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A component holding children placed by a layout document: each child's name is the element
	/// of the layout whose design rect it takes, mapped to the screen by the child's
	/// OverrideMatcher, else the panel's DefaultMatcher, else stretched with the panel. "Fill"
	/// (and an empty name) takes the whole panel. Later children are drawn on top and get input
	/// first. Children that are popups are left to the popup controller.
	/// Keyboard: inside a panel marked IsTabEndPoint, Tab moves the focus to the next text field
	/// of the panel (Shift+Tab the previous one), cycling; Enter clicks the panel's default
	/// button when it is enabled and showing.
	/// </summary>
	public class GUILayoutPanel : GUIComponent
	{
		#region Members

		public const string FillName = "Fill";

		private List<GUIComponent> mChildren = new List<GUIComponent>();
		private string mLayoutName;
		private GameLayout mLayout;
		private bool mLaidOut;

		/// <summary>
		/// Clicked by Enter while the focus is inside the panel.
		/// </summary>
		protected GUIButton mDefaultEnter;

		#endregion

		#region Constructors

		protected GUILayoutPanel()
		{
		}

		/// <summary>
		/// A panel whose layout document has the panel's name.
		/// </summary>
		public GUILayoutPanel(PrivotiaApplicationBase app, string name)
			: this(app, name, name)
		{
		}

		public GUILayoutPanel(PrivotiaApplicationBase app, string name, string layoutName)
			: base(app, name)
		{
			mLayoutName = layoutName;
		}

		#endregion

		#region Getters and Setters

		/// <summary>
		/// The children in add order (a copy, so it may be changed while enumerating).
		/// </summary>
		public IEnumerable<GUIComponent> Children
		{
			get { return mChildren.ToArray(); }
		}

		/// <summary>
		/// Places the children that have no OverrideMatcher.
		/// </summary>
		public IGameLayoutScreenMatcher DefaultMatcher { get; set; }

		/// <summary>
		/// Tab navigation cycles inside this panel.
		/// </summary>
		public bool IsTabEndPoint { get; set; }

		/// <summary>
		/// The layout document, or null when there is none of the name.
		/// </summary>
		protected GameLayout LayoutDocument
		{
			get
			{
				if (mLayout == null && mLayoutName != null && Game != null && Game.ResourceManager != null)
				{
					mLayout = Game.ResourceManager.GetLayout(mLayoutName);
				}
				return mLayout;
			}
		}

		/// <summary>
		/// The layout document's design size, else the rect the panel had in its parent's layout.
		/// </summary>
		protected override Vector2 DefaultSize
		{
			get
			{
				GameLayout layout = LayoutDocument;
				if (layout != null)
				{
					return new Vector2(layout.Width, layout.Height);
				}
				return base.DefaultSize;
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Adds the child on top of the others. Throws when the panel's layout has no element of
		/// the child's name. Adding a child that is already there does nothing.
		/// </summary>
		public void AddChild(GUIComponent child)
		{
			if (child == null)
			{
				throw new ArgumentNullException("child");
			}
			if (mChildren.Contains(child))
			{
				return;
			}
			CheckChildName(child);
			bool wasVisible = child.InheritedVisible;
			if (child.Parent is GUILayoutPanel)
			{
				((GUILayoutPanel)child.Parent).RemoveChild(child);
			}
			child.Parent = this;
			mChildren.Add(child);
			if (wasVisible != child.InheritedVisible)
			{
				child.NotifyInheritedVisibility();
			}
			if (mLaidOut)
			{
				LayoutChildren();
			}
		}

		public void RemoveChild(GUIComponent child)
		{
			if (child == null || !mChildren.Remove(child))
			{
				return;
			}
			bool wasVisible = child.InheritedVisible;
			if (Focused != null && Focused.IsInside(child))
			{
				Focused = null;
			}
			child.Parent = null;
			if (wasVisible != child.InheritedVisible)
			{
				child.NotifyInheritedVisibility();
			}
			if (mLaidOut)
			{
				LayoutChildren();
			}
		}

		public bool ContainsChild(GUIComponent child)
		{
			return mChildren.Contains(child);
		}

		/// <summary>
		/// Switches to another layout document and lays the children out again.
		/// </summary>
		public void ChangeLayout(string layoutName)
		{
			mLayoutName = layoutName;
			mLayout = null;
			if (mLaidOut)
			{
				LayoutChildren();
			}
		}

		/// <summary>
		/// Where the child would be if the panel were at the given rect; nothing is changed.
		/// </summary>
		public Rect GetComponentPosition(GUIComponent component, Rect position)
		{
			Rect design;
			if (!TryGetDesignRect(component, out design))
			{
				return position;
			}
			return MatcherOf(component).Place(design, DesignBounds(position), position);
		}

		public override void OnLayout(Rect newPosition)
		{
			base.OnLayout(newPosition);
			mLaidOut = true;
			LayoutChildren();
		}

		public override void RefreshData()
		{
			base.RefreshData();
			foreach (GUIComponent child in Children)
			{
				child.RefreshData();
			}
		}

		#endregion

		#region Layout

		/// <summary>
		/// Throws when the child cannot be placed by the layout.
		/// </summary>
		protected virtual void CheckChildName(GUIComponent child)
		{
			if (IsFill(child.Name))
			{
				return;
			}
			GameLayout layout = LayoutDocument;
			Rect design;
			if (layout == null)
			{
				throw new ArgumentException("Panel " + Name + ": layout " + mLayoutName + " does not exist, cannot add " + child.Name);
			}
			if (!layout.TryGetElement(child.Name, out design))
			{
				throw new ArgumentException("Panel " + Name + ": layout " + mLayoutName + " has no element " + child.Name);
			}
		}

		/// <summary>
		/// Places every child in the panel's current position.
		/// </summary>
		protected virtual void LayoutChildren()
		{
			foreach (GUIComponent child in Children)
			{
				PlaceChild(child);
			}
		}

		/// <summary>
		/// Places one child from its design rect (a child RequestLayout comes here too).
		/// </summary>
		internal virtual void PlaceChild(GUIComponent child)
		{
			Rect design;
			if (!TryGetDesignRect(child, out design))
			{
				return;
			}
			Rect screen = MatcherOf(child).Match(design, DesignBounds(Position), Position);
			child.DesignSize = new Vector2(design.width, design.height);
			child.OnLayout(screen);
		}

		/// <summary>
		/// The child's design rect: its element in the layout, the whole layout for "Fill".
		/// </summary>
		protected bool TryGetDesignRect(GUIComponent child, out Rect design)
		{
			GameLayout layout = LayoutDocument;
			if (IsFill(child.Name))
			{
				design = layout != null ? layout.Bounds : new Rect(0, 0, Position.width, Position.height);
				return true;
			}
			if (layout != null && layout.TryGetElement(child.Name, out design))
			{
				return true;
			}
			design = new Rect();
			return false;
		}

		/// <summary>
		/// The design rect of the whole panel: its layout's bounds, else the panel's own size.
		/// </summary>
		protected Rect DesignBounds(Rect position)
		{
			GameLayout layout = LayoutDocument;
			return layout != null ? layout.Bounds : new Rect(0, 0, position.width, position.height);
		}

		private IGameLayoutScreenMatcher MatcherOf(GUIComponent child)
		{
			if (child.OverrideMatcher != null)
			{
				return child.OverrideMatcher;
			}
			if (DefaultMatcher != null)
			{
				return DefaultMatcher;
			}
			return new GameStretchMatcher();
		}

		protected static bool IsFill(string name)
		{
			return string.IsNullOrEmpty(name) || name == FillName;
		}

		#endregion

		#region Frame

		protected override void Update()
		{
			base.Update();
			foreach (GUIComponent child in Children)
			{
				if (child.PopupInfo == null && child.Parent == this)
				{
					child.DoUpdate();
				}
			}
		}

		protected override void OnGUI()
		{
			base.OnGUI();
			Event e = Event.current;
			GUIComponent[] children = mChildren.ToArray();
			if (e.type == EventType.Repaint || e.type == EventType.Layout)
			{
				foreach (GUIComponent child in children)
				{
					if (child.PopupInfo == null)
					{
						child.DoGUI();
					}
				}
				return;
			}
			for (int i = children.Length - 1; i >= 0 && e.type != EventType.Used; i--)
			{
				if (children[i].PopupInfo == null && children[i].Parent == this)
				{
					children[i].DoGUI();
				}
			}
			if (e.type == EventType.KeyDown)
			{
				HandleKey(e);
			}
		}

		/// <summary>
		/// Tab and Enter for the focused field inside the panel, once its children have passed the
		/// key by.
		/// </summary>
		private void HandleKey(Event e)
		{
			GUIComponent focused = Focused;
			if (focused == null || focused == this || !focused.IsInside(this))
			{
				return;
			}
			if (e.keyCode == KeyCode.Return || e.keyCode == KeyCode.KeypadEnter)
			{
				if (mDefaultEnter != null)
				{
					if (mDefaultEnter.Enabled && mDefaultEnter.InheritedVisible)
					{
						mDefaultEnter.Click();
					}
					e.Use();
				}
				else if (IsTabEndPoint)
				{
					e.Use();
				}
			}
			else if (e.keyCode == KeyCode.Tab && IsTabEndPoint)
			{
				MoveFocus(focused, e.shift ? -1 : 1);
				e.Use();
			}
		}

		/// <summary>
		/// Focuses the next (or previous) text field of the panel in tab order, cycling.
		/// </summary>
		private void MoveFocus(GUIComponent focused, int step)
		{
			List<GUIField> fields = new List<GUIField>();
			CollectFields(this, fields);
			if (fields.Count == 0)
			{
				return;
			}
			int index = fields.IndexOf(focused as GUIField);
			int next = index < 0 ? 0 : (index + step + fields.Count) % fields.Count;
			fields[next].Focus();
		}

		/// <summary>
		/// The enabled, showing text fields below the panel, ordered by TabIndex at each level (add
		/// order among equal ones).
		/// </summary>
		private static void CollectFields(GUILayoutPanel panel, List<GUIField> fields)
		{
			List<GUIComponent> ordered = new List<GUIComponent>(panel.mChildren);
			List<GUIComponent> byAdd = new List<GUIComponent>(panel.mChildren);
			ordered.Sort((a, b) =>
			{
				int c = a.TabIndex.CompareTo(b.TabIndex);
				return c != 0 ? c : byAdd.IndexOf(a).CompareTo(byAdd.IndexOf(b));
			});
			foreach (GUIComponent child in ordered)
			{
				if (!child.Visible || child.PopupInfo != null)
				{
					continue;
				}
				GUIField field = child as GUIField;
				if (field != null)
				{
					if (field.Enabled)
					{
						fields.Add(field);
					}
				}
				else if (child is GUILayoutPanel)
				{
					CollectFields((GUILayoutPanel)child, fields);
				}
			}
		}

		#endregion
	}
}
