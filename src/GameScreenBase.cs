using System;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A full screen: the root panel laid out from LayoutName, and the popup controller that shows
	/// the screen's popups above it. The derived class's children are added by Load, after its
	/// constructor has run, so AddChildren may use what that constructor set.
	/// </summary>
	public abstract class GameScreenBase : IPopupContainer
	{
		private Rect mLaidOutRect;
		private bool mLoaded;

		protected GameScreenBase(PrivotiaApplicationBase app, string name)
		{
			this.Game = app;
			this.Name = name;
			app.RegisterMVCItem(this);
		}

		public PrivotiaApplicationBase Game { get; private set; }

		public string Name { get; private set; }

		public GUILayoutPanel Layout { get; private set; }

		public GUIPopupController Controller { get; private set; }

		/// <summary>
		/// Raised once Load has built the screen.
		/// </summary>
		public event Action DoneLoading;

		/// <summary>
		/// The name of the screen's layout document.
		/// </summary>
		public virtual string LayoutName
		{
			get
			{
				return AppLayoutNames.Layout;
			}
		}

		/// <summary>
		/// Builds the screen: the popup controller and root panel first, then the derived class's
		/// children, then raises DoneLoading. A second call does nothing.
		/// </summary>
		public void Load()
		{
			if (mLoaded)
			{
				return;
			}
			mLoaded = true;
			this.Controller = new GUIPopupController(this.Game);
			this.Layout = new GUILayoutPanel(this.Game, this.Name, this.LayoutName);
			AddChildren();
			LayoutToScreen();
			if (DoneLoading != null)
			{
				DoneLoading();
			}
		}

		protected virtual void AddChildren()
		{
		}

		/// <summary>
		/// Once per frame: the panel tree, then the popups.
		/// </summary>
		public virtual void Update()
		{
			if (this.Layout == null)
			{
				return;
			}
			LayoutToScreen();
			this.Layout.DoUpdate();
			this.Controller.DoUpdate();
		}

		/// <summary>
		/// Once per GUI event: the panel tree, then the popups over it.
		/// </summary>
		public virtual void OnGUI()
		{
			if (this.Layout == null)
			{
				return;
			}
			LayoutToScreen();
			Event e = Event.current;
			if (e != null && e.type != EventType.Repaint && e.type != EventType.Layout)
			{
				// Input reaches the popups, which are on top, before the panel tree.
				this.Controller.DoGUI();
				this.Layout.DoGUI();
				return;
			}
			this.Layout.DoGUI();
			this.Controller.DoGUI();
		}

		public virtual void UnloadResources()
		{
		}

		public virtual void StateEnter(params object[] args)
		{
		}

		public virtual void StateExit()
		{
		}

		/// <summary>
		/// The root panel covers the whole screen; it is laid out again when the screen size
		/// changes.
		/// </summary>
		private void LayoutToScreen()
		{
			Rect screen = new Rect(0, 0, UnityEngine.Screen.width, UnityEngine.Screen.height);
			if (screen == mLaidOutRect)
			{
				return;
			}
			mLaidOutRect = screen;
			this.Layout.Position = screen;
			this.Layout.OnLayout(screen);
			this.Controller.Position = screen;
		}
	}
}
