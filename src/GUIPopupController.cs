using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Holds the popups shown over a screen. GUIComponent.Pop/PopBack/IsPopped/IsPopping come here
	/// through the component's IPopupContainer. Popups are kept in one list ordered by their
	/// GUIPopupInfo.Group (a higher group is drawn above and takes input first; the loading overlay
	/// uses 50), and inside a group by the order they were popped. The owner of the screen calls
	/// DoUpdate() once a frame (animations, delayed pop-backs, the popups' own Update) and DoGUI()
	/// once per GUI event: on Repaint after its own tree (the popups are drawn over it), on input
	/// events BEFORE its own tree, which then sees the event as Used: while a window shows, the
	/// screen below gets no mouse input. The popped components are not drawn by their parent panel
	/// (they carry a PopupInfo); the controller draws them.
	/// </summary>
	public class GUIPopupController : GUIComponent
	{
		private enum PopupState
		{
			Popping,
			Popped,
			WaitingPopBack,
			PoppingBack
		}

		private class PopupEntry
		{
			public GUIComponent Component;
			public int Group;
			public PopupState State;
			public float PopBackTime;
			public GUIComponentAnimation Animation;
		}

		private List<PopupEntry> mPopups = new List<PopupEntry>();

		public GUIPopupController(PrivotiaApplicationBase app) : base(app, "Fill")
		{
		}

		/// <summary>
		/// Raised when a popup is shown while none was showing.
		/// </summary>
		public event Action OnPop;

		/// <summary>
		/// Raised when the last popup is gone (its pop-back animation has finished).
		/// </summary>
		public event Action OnClear;

		/// <summary>
		/// Number of popups held, including those on their way out.
		/// </summary>
		public int Count
		{
			get { return mPopups.Count; }
		}

		/// <summary>
		/// Shows the component above the screen with its PopAnimation. Popping a component that is
		/// closing (or waiting to close) keeps it and cancels the close.
		/// </summary>
		public void Pop(GUIComponent component)
		{
			PopupEntry entry = Find(component);
			bool wasEmpty = mPopups.Count == 0;
			if (entry != null)
			{
				if (entry.State == PopupState.Popping || entry.State == PopupState.Popped)
				{
					return;
				}
				if (entry.State == PopupState.WaitingPopBack)
				{
					// Still fully shown: it just stays.
					entry.State = PopupState.Popped;
					return;
				}
			}
			else
			{
				entry = new PopupEntry();
				entry.Component = component;
				GUIPopupInfo info = component.PopupInfo;
				entry.Group = info != null ? info.Group : 0;
				// After every popup of the same or a lower group, so it is on top of its group.
				int index = mPopups.Count;
				while (index > 0 && mPopups[index - 1].Group > entry.Group)
				{
					index--;
				}
				mPopups.Insert(index, entry);
			}
			component.Visible = true;
			entry.State = PopupState.Popping;
			entry.Animation = Game.CreateAnimation(component.PopupInfo != null ? component.PopupInfo.PopAnimation : null);
			component.StartAnimation(entry.Animation);
			if (wasEmpty && OnPop != null)
			{
				OnPop();
			}
		}

		/// <summary>
		/// Closes the popup: it stays as it is for delay seconds, then runs its PopBackAnimation
		/// (through the component's AnimatePopBack) and is removed when that ends. A component that
		/// is not popped is left alone; a shorter delay than one already waiting wins.
		/// </summary>
		public void PopBack(GUIComponent component, float delay)
		{
			PopupEntry entry = Find(component);
			if (entry == null || entry.State == PopupState.PoppingBack)
			{
				return;
			}
			float now = Time.realtimeSinceStartup;
			if (delay > 0f)
			{
				if (entry.State == PopupState.WaitingPopBack && entry.PopBackTime <= now + delay)
				{
					return;
				}
				entry.State = PopupState.WaitingPopBack;
				entry.PopBackTime = now + delay;
				return;
			}
			StartPopBack(entry);
		}

		/// <summary>
		/// True while the component is held: shown, opening, or closing.
		/// </summary>
		public bool IsPopped(GUIComponent component)
		{
			return Find(component) != null;
		}

		/// <summary>
		/// True while the component's open or close animation runs.
		/// </summary>
		public bool IsPopping(GUIComponent component)
		{
			PopupEntry entry = Find(component);
			return entry != null && (entry.State == PopupState.Popping || entry.State == PopupState.PoppingBack);
		}

		protected override void Update()
		{
			base.Update();
			float now = Time.realtimeSinceStartup;
			// Copied, because a popup's Update may pop or close popups.
			PopupEntry[] entries = mPopups.ToArray();
			foreach (PopupEntry entry in entries)
			{
				if (!mPopups.Contains(entry))
				{
					continue;
				}
				entry.Component.DoUpdate();
				switch (entry.State)
				{
				case PopupState.Popping:
					if (entry.Animation == null || entry.Animation.HasEnded)
					{
						entry.State = PopupState.Popped;
					}
					break;
				case PopupState.WaitingPopBack:
					if (now >= entry.PopBackTime)
					{
						StartPopBack(entry);
					}
					break;
				case PopupState.PoppingBack:
					if (entry.Animation == null || entry.Animation.HasEnded)
					{
						Remove(entry);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Repaint draws the popups, lowest group first. Input goes to the popups from the top
		/// down: a mouse event to the topmost popup under the mouse, a key to each until one uses
		/// it. Windows and drop-down lists are modal: a mouse press outside the topmost of them
		/// closes it when it closes on outside clicks, and while one shows the mouse never reaches
		/// the popups below it or the screen (the event is used up). Other popups (the loading
		/// overlay) take no input and let it through.
		/// </summary>
		protected override void OnGUI()
		{
			base.OnGUI();
			Event e = Event.current;
			PopupEntry[] entries = mPopups.ToArray();
			if (e.type == EventType.Repaint || e.type == EventType.Layout)
			{
				foreach (PopupEntry entry in entries)
				{
					entry.Component.DoGUI();
				}
				return;
			}
			if (!e.isMouse && !e.isScrollWheel)
			{
				for (int i = entries.Length - 1; i >= 0 && e.type != EventType.Used; i--)
				{
					if (entries[i].State != PopupState.PoppingBack)
					{
						entries[i].Component.DoGUI();
					}
				}
				return;
			}
			bool modal = false;
			for (int i = entries.Length - 1; i >= 0 && e.type != EventType.Used; i--)
			{
				PopupEntry entry = entries[i];
				if (entry.State == PopupState.PoppingBack)
				{
					continue;
				}
				GUIComponent component = entry.Component;
				bool blocks = IsModal(component);
				if (component.ScreenPosition.Contains(e.mousePosition))
				{
					component.DoGUI();
					modal |= blocks;
					if (blocks)
					{
						break;
					}
				}
				else if (blocks)
				{
					modal = true;
					if (e.type == EventType.MouseDown && entry.State != PopupState.Popping && ClosesOnOutsideClick(component))
					{
						component.PopBack();
					}
					break;
				}
			}
			if (modal && e.type != EventType.Used)
			{
				e.Use();
			}
		}

		/// <summary>
		/// Windows and drop-down lists keep the mouse from what is below them.
		/// </summary>
		private static bool IsModal(GUIComponent component)
		{
			return component is GUIWindow || component is GUIScrollList;
		}

		/// <summary>
		/// Windows close on an outside click when they say so; a drop-down list always does.
		/// </summary>
		private static bool ClosesOnOutsideClick(GUIComponent component)
		{
			GUIWindow window = component as GUIWindow;
			if (window != null)
			{
				return window.ExitOnOutsideClick;
			}
			return component is GUIScrollList;
		}

		private void StartPopBack(PopupEntry entry)
		{
			entry.State = PopupState.PoppingBack;
			GUIPopupInfo info = entry.Component.PopupInfo;
			entry.Animation = Game.CreateAnimation(info != null ? info.PopBackAnimation : null);
			entry.Component.AnimatePopBack(entry.Animation);
		}

		private void Remove(PopupEntry entry)
		{
			mPopups.Remove(entry);
			GUIComponent component = entry.Component;
			component.Visible = false;
			// The pop-back animation may leave it scaled or faded; the next Pop starts clean.
			component.Transform = Matrix4x4.identity;
			component.Alpha = 1f;
			if (mPopups.Count == 0 && OnClear != null)
			{
				OnClear();
			}
		}

		private PopupEntry Find(GUIComponent component)
		{
			foreach (PopupEntry entry in mPopups)
			{
				if (entry.Component == component)
				{
					return entry;
				}
			}
			return null;
		}
	}
}
