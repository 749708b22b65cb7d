using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Root of every control. A component has a name (the key of its rect in the parent panel's
	/// layout), a position on the screen, visibility (a hidden component and all its children are
	/// neither drawn nor reachable by input), alpha and a transform applied when it is drawn, and
	/// the popup members through which the screen's popup controller shows it above the screen.
	/// DoUpdate runs once per frame and DoGUI once per GUI event (Repaint draws, the other events
	/// are input); both do nothing for a hidden component.
	/// </summary>
	public abstract class GUIComponent
	{
		#region Members

		private static Vector2 mMousePosition;
		private static GUIComponent mFocused;

		private bool mVisible = true;
		private bool mEnabled = true;
		private float mAlpha = 1f;
		private Matrix4x4 mTransform = Matrix4x4.identity;
		private Matrix4x4 mDrawMatrix = Matrix4x4.identity;
		private GUIComponentAnimation mAnimation;
		private bool mLayoutRequested;
		private Vector2 mDesignSize;

		#endregion

		#region Constructors

		protected GUIComponent()
		{
		}

		/// <summary>
		/// Registers the component with the application, which initializes it once if it is an
		/// MVC item.
		/// </summary>
		protected GUIComponent(PrivotiaApplicationBase game, string name)
		{
			Game = game;
			Name = name;
			if (game != null)
			{
				game.RegisterMVCItem(this);
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Raised when the component's own Visible changes.
		/// </summary>
		public event Action OnVisibleChanged;

		#endregion

		#region Getters and Setters

		public PrivotiaApplicationBase Game { get; protected set; }

		/// <summary>
		/// The key of the component's rect in its parent's layout.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// The panel the component was added to, or null.
		/// </summary>
		public GUIComponent Parent { get; internal set; }

		/// <summary>
		/// The rect on the screen the component is laid out in (before any Transform).
		/// </summary>
		public Rect Position { get; set; }

		/// <summary>
		/// Where the component was last drawn on the screen, after the transforms of its parents.
		/// </summary>
		public Rect ScreenPosition
		{
			get { return TransformRect(mDrawMatrix, Position); }
		}

		/// <summary>
		/// Where the component was last drawn on the screen, after its parents' transforms and its
		/// own.
		/// </summary>
		public Rect ModifiedPosition
		{
			get { return TransformRect(mDrawMatrix * mTransform, Position); }
		}

		/// <summary>
		/// The screen position of the mouse at the last mouse event.
		/// </summary>
		public static Vector2 MousePosition
		{
			get { return mMousePosition; }
		}

		/// <summary>
		/// The component that has keyboard focus (a text field), or null.
		/// </summary>
		internal static GUIComponent Focused
		{
			get { return mFocused; }
			set { mFocused = value; }
		}

		public bool Visible
		{
			get { return mVisible; }
			set
			{
				if (mVisible == value)
				{
					return;
				}
				bool wasInherited = InheritedVisible;
				mVisible = value;
				if (!value && mFocused != null && mFocused.IsInside(this))
				{
					mFocused = null;
				}
				if (OnVisibleChanged != null)
				{
					OnVisibleChanged();
				}
				if (wasInherited != InheritedVisible)
				{
					NotifyInheritedVisibility();
				}
			}
		}

		/// <summary>
		/// Visible, and so is every parent.
		/// </summary>
		public bool InheritedVisible
		{
			get { return mVisible && (Parent == null || Parent.InheritedVisible); }
		}

		/// <summary>
		/// A disabled component raises no click (the look is dimmed separately through Alpha).
		/// </summary>
		public bool Enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		/// <summary>
		/// Multiplies the alpha of everything the component and its children draw.
		/// </summary>
		public float Alpha
		{
			get { return mAlpha; }
			set { mAlpha = value; }
		}

		/// <summary>
		/// Applied (in screen coordinates) to the component and its children when drawn.
		/// </summary>
		public Matrix4x4 Transform
		{
			get { return mTransform; }
			set { mTransform = value; }
		}

		/// <summary>
		/// Keyboard order among the siblings; a panel's TabIndex orders its whole subtree.
		/// </summary>
		public int TabIndex { get; set; }

		public object Tag { get; set; }

		/// <summary>
		/// True when a list's filter hides the component.
		/// </summary>
		public bool FilterData { get; set; }

		/// <summary>
		/// Places the component in its parent instead of the parent's default matcher.
		/// </summary>
		public IGameLayoutScreenMatcher OverrideMatcher { get; set; }

		/// <summary>
		/// The design width: of the component's own layout, else of its rect in the parent's
		/// layout.
		/// </summary>
		public float DefaultSizeX
		{
			get { return DefaultSize.x; }
		}

		public float DefaultSizeY
		{
			get { return DefaultSize.y; }
		}

		protected virtual Vector2 DefaultSize
		{
			get { return mDesignSize; }
		}

		/// <summary>
		/// Set by the parent when it places the component from its layout.
		/// </summary>
		internal Vector2 DesignSize
		{
			get { return mDesignSize; }
			set { mDesignSize = value; }
		}

		public virtual string GUIType
		{
			get { return GetType().Name; }
		}

		/// <summary>
		/// The popup settings given to MakePopup; null for a component that is not a popup. A
		/// popup is drawn by the popup controller, not by its parent panel.
		/// </summary>
		public GUIPopupInfo PopupInfo { get; private set; }

		/// <summary>
		/// True while the popup is shown, opening or closing.
		/// </summary>
		public bool IsPopped
		{
			get
			{
				IPopupContainer container = PopupContainer;
				return container != null && container.Controller != null && container.Controller.IsPopped(this);
			}
		}

		/// <summary>
		/// True while the popup's open or close animation runs.
		/// </summary>
		public bool IsPopping
		{
			get
			{
				IPopupContainer container = PopupContainer;
				return container != null && container.Controller != null && container.Controller.IsPopping(this);
			}
		}

		private IPopupContainer PopupContainer
		{
			get
			{
				GUIWindow window;
				return FindPopupContainer(out window);
			}
		}

		#endregion

		#region Public methods

		public void SetUniqeName(string name)
		{
			Name = name;
		}

		public void SetEnabled(bool enabled)
		{
			Enabled = enabled;
		}

		/// <summary>
		/// Lays the component out again at the next update: from its parent's layout when it has a
		/// parent, else in its current position.
		/// </summary>
		public void RequestLayout()
		{
			mLayoutRequested = true;
		}

		/// <summary>
		/// Takes the new position; panels then place their children.
		/// </summary>
		public virtual void OnLayout(Rect newPosition)
		{
			Position = newPosition;
		}

		/// <summary>
		/// Runs the animation on the component from now on, replacing one that runs.
		/// </summary>
		public void StartAnimation(GUIComponentAnimation animation)
		{
			mAnimation = animation;
			if (animation != null)
			{
				animation.Start(this, Time.realtimeSinceStartup);
				animation.Update(this, Time.realtimeSinceStartup);
			}
		}

		public virtual void RefreshData()
		{
		}

		/// <summary>
		/// Which GUI events the component takes; the others pass it by.
		/// </summary>
		public virtual bool ProccessEvent(EventType type)
		{
			return true;
		}

		/// <summary>
		/// Makes the component a popup of the screen: it is hidden until Pop shows it above the
		/// screen. top: popups always show above the screen's own panels.
		/// </summary>
		public void MakePopup(GUIPopupInfo info, bool top)
		{
			PopupInfo = info;
			Visible = false;
		}

		public void Pop()
		{
			IPopupContainer container = PopupContainer;
			if (container != null && container.Controller != null)
			{
				container.Controller.Pop(this);
			}
		}

		public void PopBack()
		{
			PopBack(0f);
		}

		/// <summary>
		/// Closes the popup: it stays for delay seconds, then animates out.
		/// </summary>
		public virtual void PopBack(float delay)
		{
			IPopupContainer container = PopupContainer;
			if (container != null && container.Controller != null)
			{
				container.Controller.PopBack(this, delay);
			}
		}

		/// <summary>
		/// Called by the popup controller when the closing animation starts.
		/// </summary>
		public virtual void AnimatePopBack(GUIComponentAnimation animation)
		{
			StartAnimation(animation);
		}

		/// <summary>
		/// Once per frame: a pending layout, the running animation, then Update. Nothing for a
		/// hidden component.
		/// </summary>
		public void DoUpdate()
		{
			if (mLayoutRequested)
			{
				mLayoutRequested = false;
				GUILayoutPanel panel = Parent as GUILayoutPanel;
				if (panel != null)
				{
					panel.PlaceChild(this);
				}
				else
				{
					OnLayout(Position);
				}
			}
			if (mAnimation != null)
			{
				GUIComponentAnimation animation = mAnimation;
				if (animation.Update(this, Time.realtimeSinceStartup) && mAnimation == animation)
				{
					mAnimation = null;
				}
			}
			if (!mVisible)
			{
				return;
			}
			Update();
		}

		/// <summary>
		/// Once per GUI event: draws on Repaint, takes input on the other events, with the
		/// component's transform and alpha applied. Nothing for a hidden component or an event
		/// type it does not take.
		/// </summary>
		public void DoGUI()
		{
			Event e = Event.current;
			if (!mVisible || e == null || !ProccessEvent(e.type))
			{
				return;
			}
			if (e.isMouse)
			{
				mMousePosition = GUIUtility.GUIToScreenPoint(e.mousePosition);
			}
			Matrix4x4 matrix = GUI.matrix;
			Color color = GUI.color;
			mDrawMatrix = matrix;
			GUI.matrix = matrix * mTransform;
			GUI.color = new Color(color.r, color.g, color.b, color.a * mAlpha);
			try
			{
				OnGUI();
			}
			finally
			{
				GUI.matrix = matrix;
				GUI.color = color;
			}
		}

		#endregion

		#region Virtual methods

		protected virtual void Update()
		{
		}

		protected virtual void OnGUI()
		{
		}

		/// <summary>
		/// Called when InheritedVisible changes, for the component and each child it reaches.
		/// </summary>
		protected virtual void OnInheritedVisiblityChanged()
		{
		}

		/// <summary>
		/// The nearest container above the component that shows popups, else the main screen;
		/// window is the nearest window the component is in (itself included), or null.
		/// </summary>
		protected virtual IPopupContainer FindPopupContainer(out GUIWindow window)
		{
			window = null;
			for (GUIComponent c = this; c != null; c = c.Parent)
			{
				if (window == null)
				{
					window = c as GUIWindow;
				}
				if (c != this && c is IPopupContainer)
				{
					return (IPopupContainer)c;
				}
			}
			PrivotiaApplication app = Game as PrivotiaApplication;
			if (app != null)
			{
				return app.MainScreen;
			}
			return null;
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Runs OnInheritedVisiblityChanged here and below, down to the children whose own Visible
		/// keeps them hidden either way.
		/// </summary>
		internal void NotifyInheritedVisibility()
		{
			OnInheritedVisiblityChanged();
			GUILayoutPanel panel = this as GUILayoutPanel;
			if (panel != null)
			{
				foreach (GUIComponent child in panel.Children)
				{
					if (child.mVisible)
					{
						child.NotifyInheritedVisibility();
					}
				}
			}
		}

		/// <summary>
		/// True when the component is the other one or below it.
		/// </summary>
		internal bool IsInside(GUIComponent other)
		{
			for (GUIComponent c = this; c != null; c = c.Parent)
			{
				if (c == other)
				{
					return true;
				}
			}
			return false;
		}

		private static Rect TransformRect(Matrix4x4 matrix, Rect r)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.xMin, r.yMin, 0f));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.xMax, r.yMax, 0f));
			return Rect.MinMaxRect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y));
		}

		#endregion
	}
}
