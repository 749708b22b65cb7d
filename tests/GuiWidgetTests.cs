/*
 * Widgets are built by hand and driven on their own, with no running start. Time moves by
 * advancing the engine clock and calling DoUpdate through Frame. Input arrives through AppDriver's
 * Click and Pass, either at a PopupHost, which lays out its own GUIPopupController over the whole
 * 1280 by 800 screen, or at that controller directly, where popped widgets and their rows live.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.AppDriver;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The GUI clock and the GUI event are shared by the whole engine stand-in, so these tests run
	/// apart from the others.
	/// </summary>
	[CollectionDefinition("gui widgets", DisableParallelization = true)]
	public class GuiWidgetCollection
	{
	}

	/// <summary>
	/// Popups (pop, delayed close, outside click), combo box and multi-select selection, the
	/// scroll list's filter and paging, and animations reaching their end state.
	/// </summary>
	[Collection("gui widgets")]
	public class GuiWidgetTests
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test gets a fresh application;
		/// it serves as the owner passed to widget constructors and as the animation factory.
		/// </summary>
		private readonly PrivotiaApplication mApp;

		public GuiWidgetTests()
		{
			// Set before the application is created and woken; the size matches the rect PopupHost
			// lays itself out in.
			EngineHost.SetScreenSize(1280, 800);
			mApp = new GameObject("gui-widget-test").AddComponent<PrivotiaApplication>();
			mApp.Awake();
		}

		/// <summary>
		/// A panel that shows its children's popups in its own controller.
		/// </summary>
		private class PopupHost : GUILayoutPanel, IPopupContainer
		{
			public PopupHost(PrivotiaApplicationBase app) : base(app, "host", null)
			{
				Controller = new GUIPopupController(app);
				OnLayout(new Rect(0, 0, 1280, 800));
				// The controller is laid out after the panel so it takes the panel's resulting
				// Position, making outside clicks measured against the full screen.
				Controller.OnLayout(Position);
			}

			public GUIPopupController Controller { get; private set; }
		}

		private class Window : GUIWindow
		{
			public Window(PrivotiaApplicationBase app) : base(app, string.Empty, null)
			{
			}
		}

		/// <summary>
		/// A row 40 pixels high whatever the width.
		/// </summary>
		private class Row : GUIImage, IScrollListHeight
		{
			public Row(PrivotiaApplicationBase app, int tag) : base(app, string.Empty, null)
			{
				Tag = tag;
			}

			/// <summary>
			/// The width is ignored, so ten rows are always 400 pixels high, which fixes the scroll
			/// limits asserted below.
			/// </summary>
			public float GetHeight(float width)
			{
				return 40f;
			}
		}

		private static void Frame(GUIComponent root, float seconds)
		{
			// The clock moves before the update, so animations and pop-back delays see the elapsed
			// seconds in this same update.
			EngineHost.AdvanceTime(seconds);
			root.DoUpdate();
		}

		private static GUIPopupInfo Info(GUIAnimationType pop, GUIAnimationType popBack, float time)
		{
			// The first argument is passed as 0, and both animations share the interpolator and
			// duration.
			return new GUIPopupInfo(0, new GUIAnimationInfo(pop, GUIInterpolator.Linear, time),
				new GUIAnimationInfo(popBack, GUIInterpolator.Linear, time));
		}

		[Fact]
		public void PopShowsAndDelayedPopBackCloses_RaisingOnPopAndOnClear()
		{
			PopupHost host = new PopupHost(mApp);
			GUIImage popup = new GUIImage(mApp, string.Empty, null);
			host.AddChild(popup);
			popup.MakePopup(Info(GUIAnimationType.FadeIn, GUIAnimationType.FadeOut, 0.2f), true);
			GUIImage second = new GUIImage(mApp, string.Empty, null);
			host.AddChild(second);
			second.MakePopup(Info(GUIAnimationType.FadeIn, GUIAnimationType.FadeOut, 0.2f), true);
			int pops = 0;
			int clears = 0;
			host.Controller.OnPop += () => pops++;
			host.Controller.OnClear += () => clears++;

			popup.Pop();
			Assert.True(popup.Visible);
			Assert.True(popup.IsPopped);
			Assert.True(popup.IsPopping);
			// 0.3 s is past the 0.2 s fade, so the pop has ended with full alpha.
			Frame(host.Controller, 0.3f);
			Assert.False(popup.IsPopping);
			Assert.Equal(1f, popup.Alpha);
			// A second popup over the first one is no new start for the screen.
			second.Pop();
			Assert.Equal(1, pops);
			second.PopBack();
			Frame(host.Controller, 0.3f);
			// A zero-second frame gives one more update after the pop-back has ended before
			// IsPopped is read; clears stays 0 because the first popup is still popped.
			Frame(host.Controller, 0f);
			Assert.False(second.IsPopped);
			Assert.Equal(0, clears);

			// The popup stays for the delay, then animates out and is gone.
			popup.PopBack(2f);
			Frame(host.Controller, 1f);
			Assert.True(popup.IsPopped);
			Assert.False(popup.IsPopping);
			// The total of 2.5 s passes the 2 s delay, and the asserts show the pop-back is still
			// running after this frame; the next 0.3 s frame ends it.
			Frame(host.Controller, 1.5f);
			Assert.True(popup.IsPopping);
			Frame(host.Controller, 0.3f);
			Frame(host.Controller, 0f);
			Assert.False(popup.IsPopped);
			Assert.False(popup.Visible);
			// OnClear is raised once, when the last popped widget has closed.
			Assert.Equal(1, clears);
		}

		[Fact]
		public void AClickOutsideClosesOnlyAWindowThatExitsOnOutsideClick()
		{
			PopupHost host = new PopupHost(mApp);
			GUIButton below = new GUIButton(mApp, string.Empty, null);
			host.AddChild(below);
			bool belowClicked = false;
			below.OnClick += () => belowClicked = true;
			Window window = new Window(mApp);
			host.AddChild(window);
			// With null animations, a single 0.1 s frame after Pop completes the pop.
			window.MakePopup(new GUIPopupInfo(0, null, null), true);
			// (10,10) lies outside this rect and (150,150) inside it.
			window.OnLayout(new Rect(100, 100, 200, 100));
			window.Pop();
			Frame(host.Controller, 0.1f);

			// Not closing on outside clicks: the click is still kept from the screen.
			window.ExitOnOutsideClick = false;
			Click(host.Controller, new Vector2(10, 10));
			Frame(host.Controller, 0.1f);
			Assert.True(window.IsPopped);

			window.ExitOnOutsideClick = true;
			// A click inside the window never closes it, whatever the flag.
			Click(host.Controller, new Vector2(150, 150));
			Frame(host.Controller, 0.1f);
			Assert.True(window.IsPopped);

			// The press is passed by hand so its type can be checked afterwards: the controller
			// marks it Used, and belowClicked staying false shows it never reached the button.
			Event press = Event.Create(EventType.MouseDown, new Vector2(10, 10));
			Pass(host.Controller, press);
			Assert.Equal(EventType.Used, press.type);
			Frame(host.Controller, 0.1f);
			Frame(host.Controller, 0f);
			Assert.False(window.IsPopped);
			Assert.False(belowClicked);
		}

		[Fact]
		public void ChoosingAComboRowRaisesItemSelected_SettingTheIndexDoesNot()
		{
			PopupHost host = new PopupHost(mApp);
			GUICombobox combo = new GUICombobox(mApp, string.Empty);
			host.AddChild(combo);
			combo.Items.SetItems(ListItemCreator.FromStrings(mApp, new string[] { "alpha", "beta", "gamma" }), true);
			combo.OnLayout(new Rect(100, 100, 300, 40));
			List<GameItemSelectedEventArgs> selected = new List<GameItemSelectedEventArgs>();
			combo.ItemSelected += (sender, e) => selected.Add(e);

			// Setting the index in code updates SelectedTag but raises no ItemSelected.
			combo.SelectedIndex = 2;
			Assert.Empty(selected);
			Assert.Equal("gamma", combo.SelectedTag);

			// A click on the header opens the rows under it; a click on a row chooses it.
			Click(host, new Vector2(110, 120));
			Assert.True(combo.Items.IsPopped);
			Frame(host.Controller, 0.5f);
			Rect beta = combo.Items.GetItem(1).Position;
			// The opened rows lie at or below the header's bottom edge at y 140.
			Assert.True(beta.y >= 140f);
			// The row is clicked through the controller, since the opened rows are popped there.
			Click(host.Controller, beta.center);

			GameItemSelectedEventArgs args = Assert.Single(selected);
			Assert.Equal(1, args.Index);
			Assert.Same(combo.Items.GetItem(1), args.Item);
			Assert.Equal(1, combo.SelectedIndex);
			Assert.Equal("beta", combo.InnerItem.Selected.Text);
			// Choosing a row starts closing the list.
			Assert.True(combo.Items.IsPopping);

			// New rows drop the selection.
			combo.Items.SetItems(ListItemCreator.FromStrings(mApp, new string[] { "delta" }), true);
			Assert.Equal(-1, combo.SelectedIndex);
		}

		[Fact]
		public void SelectAndInvokeRaisesOnItemSelected_TheSelectedItemSetterOnlyHighlights()
		{
			GameFontInfo font = mApp.Resources.DefaultFont;
			GUIMultiSelect bar = new GUIMultiSelect(mApp, "bar", new IGUIMultiSelectItem[]
			{
				new ButtonMultiSelectItem("open", "tab", "tabActive", "open", font),
				new ButtonMultiSelectItem("expired", "tab", "tabActive", "expired", font),
				new ButtonMultiSelectItem("rates", "tab", "tabActive", "rates", font, true)
			});
			List<MultiSelectItemSelectedEventArgs> raised = new List<MultiSelectItemSelectedEventArgs>();
			bar.OnItemSelected += (sender, e) => raised.Add(e);

			// The setter only toggles buttons: "expired" on, the others off, and no event.
			bar.SelectedItem = "expired";
			Assert.Empty(raised);
			Assert.True(((GUIButton)bar.GetItem("expired")).IsToggled);
			Assert.False(((GUIButton)bar.GetItem("open")).IsToggled);

			bar.SelectAndInvoke("rates");
			bar.SelectAndInvoke(0);
			// An unknown id raises nothing and leaves "open" selected; index 0 is "open", giving
			// the raised order rates then open.
			bar.SelectAndInvoke("unknown");
			Assert.Equal(new[] { "rates", "open" }, raised.Select(e => e.Id));
			Assert.Equal(new[] { 2, 0 }, raised.Select(e => e.Index));
			Assert.Equal("open", bar.SelectedItem);
			Assert.False(((GUIButton)bar.GetItem("expired")).IsToggled);
		}

		[Fact]
		public void TheFilterHidesRowsAndReachingTheLastRowRaisesLastItemVisibleOnceUntilReset()
		{
			GUIScrollList list = new GUIScrollList(mApp, "list");
			// Ten 40-pixel rows make 400 pixels of content in a 100-pixel view, so the scroll
			// limit is 400 - 100 = 300.
			list.OnLayout(new Rect(0, 0, 200, 100));
			List<GUIComponent> rows = new List<GUIComponent>();
			for (int i = 0; i < 10; i++)
			{
				rows.Add(new Row(mApp, i));
			}
			list.SetItems(rows, true);
			int lastVisible = 0;
			list.LastItemVisible += () => lastVisible++;

			list.DoUpdate();
			Assert.Equal(0, lastVisible);
			list.ScrollAmount = 1000f;
			Assert.Equal(300f, list.ScrollAmount);
			list.DoUpdate();
			// Two updates at the end raise the event once: it stays quiet until
			// ResetLastItemEvent.
			list.DoUpdate();
			Assert.Equal(1, lastVisible);
			list.ResetLastItemEvent();
			list.DoUpdate();
			Assert.Equal(2, lastVisible);

			// Odd rows are filtered out: the even ones close up.
			list.Filter += result => result.Value = ((int)result.Component.Tag) % 2 == 1;
			list.InvokeFilter();
			// Five rows of 40 are left: the scroll is kept within them.
			Assert.Equal(100f, list.ScrollAmount);
			list.ScrollAmount = 0f;
			Assert.True(rows[1].FilterData);
			Assert.False(rows[2].FilterData);
			// Visible rows close up, so even row k sits at k / 2 × 40: row 2 at 40 and row 4 at
			// 80.
			Assert.Equal(40f, rows[2].Position.y);
			Assert.Equal(80f, rows[4].Position.y);
		}

		[Fact]
		public void AnAnimationFromTheAppsFactoryEndsInItsEndState()
		{
			GUIImage image = new GUIImage(mApp, string.Empty, null);
			GUIComponentAnimation fadeOut = mApp.CreateAnimation(new GUIAnimationInfo(GUIAnimationType.FadeOut, GUIInterpolator.Linear, 0.5f));
			image.StartAnimation(fadeOut);
			// Before any frame the image still has full alpha.
			Assert.Equal(1f, image.Alpha);
			Frame(image, 0.25f);
			// 0.25 s is half of the linear 0.5 s, so alpha is near 0.5; the range allows for frame
			// timing.
			Assert.InRange(image.Alpha, 0.3f, 0.7f);
			Assert.False(fadeOut.HasEnded);
			// The total of 0.75 s is past the end, so the fade-out finishes at alpha 0 and hides
			// the image.
			Frame(image, 0.5f);
			Assert.True(fadeOut.HasEnded);
			Assert.Equal(0f, image.Alpha);
			Assert.False(image.Visible);

			GUIComponentAnimation fadeIn = mApp.CreateAnimation(new GUIAnimationInfo(GUIAnimationType.FadeIn, GUIInterpolator.BounceOut, 0.5f));
			image.StartAnimation(fadeIn);
			// Starting the fade-in makes the image visible at once.
			Assert.True(image.Visible);
			// 0.6 s is past the 0.5 s duration, so even with BounceOut the alpha lands exactly at
			// 1.
			Frame(image, 0.6f);
			Assert.True(fadeIn.HasEnded);
			Assert.Equal(1f, image.Alpha);
		}
	}
}
