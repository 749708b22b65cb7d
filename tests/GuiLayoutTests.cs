/*
 * Exercises the GUI components on a PrivotiaApplication built for each test after the screen size
 * is set. Tests build panels and add children by the element names of the loaded layouts, then
 * call OnLayout with a screen rect. They then either compare the children's positions with the
 * design rects read from the layout, or pass events through AppDriver's Pass and Click and read
 * what a repaint recorded in GUI.Draws. The layout names below must exist in the loaded layouts,
 * since AddChild throws for names it cannot find.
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
	/// The GUI layer's rules: children placed from the layout documents by their matchers, strict
	/// layout names, hidden parents, disabled buttons, keyboard navigation and texts that follow
	/// the terms.
	/// </summary>
	public class GuiLayoutTests
	{
		/// <summary>
		/// A layout and three of its elements: the left column, the middle and the right column.
		/// </summary>
		private const string DeskLayout = "Unity_Container_Desk";
		private const string Left = "Unity_Container_Assets_Info";
		private const string Middle = "Unity_Container_Platform";
		private const string Right = "Unity_Container_AllPositions";

		/// <summary>
		/// xUnit constructs the class once per test, so every test gets its own application and
		/// screen setup.
		/// </summary>
		private readonly PrivotiaApplication mApp;

		public GuiLayoutTests()
		{
			// Half the main layout's design size: the device scale is 0.5.
			EngineHost.SetScreenSize(640, 400);
			mApp = new GameObject("gui-test").AddComponent<PrivotiaApplication>();
			mApp.Awake();
		}

		/// <summary>
		/// A panel whose Enter button can be set (mDefaultEnter is protected).
		/// </summary>
		private class FormPanel : GUILayoutPanel
		{
			public FormPanel(PrivotiaApplicationBase app, GUIButton defaultEnter)
				: base(app, "form", "Unity_Login_Popup")
			{
				// Makes this panel the scope within which Tab moves between fields.
				IsTabEndPoint = true;
				mDefaultEnter = defaultEnter;
			}
		}

		/// <summary>
		/// Counts OnInheritedVisiblityChanged calls, so a test can see each change of an ancestor's
		/// visibility reach the child.
		/// </summary>
		private class VisibilityProbe : GUIImage
		{
			public int Changes;

			public VisibilityProbe(PrivotiaApplicationBase app, string name) : base(app, name, "probe")
			{
			}

			protected override void OnInheritedVisiblityChanged()
			{
				Changes++;
			}
		}

		/// <summary>
		/// Reads an element's design rect and fails the test when the layout lacks it.
		/// </summary>
		private Rect Design(string layout, string element)
		{
			Rect design;
			Assert.True(mApp.ResourceManager.GetLayout(layout).TryGetElement(element, out design));
			return design;
		}

		/// <summary>
		/// Sends a Repaint event through the tree and returns the recorded draws as a new list.
		/// </summary>
		private static List<GUIDraw> Repaint(GUIComponent root)
		{
			Event e = new Event();
			e.type = EventType.Repaint;
			Pass(root, e);
			return GUI.Draws.ToList();
		}

		private static void Key(GUIComponent root, string key)
		{
			Pass(root, Event.KeyboardEvent(key));
		}

		/// <summary>
		/// One KeyDown per character with the character set, as typing into the focused field.
		/// </summary>
		private static void Type(GUIComponent root, string text)
		{
			foreach (char c in text)
			{
				Event e = new Event();
				e.type = EventType.KeyDown;
				e.character = c;
				Pass(root, e);
			}
		}

		/// <summary>
		/// Compares each coordinate to three decimals, since scaled positions are floats.
		/// </summary>
		private static void AssertRect(Rect expected, Rect actual)
		{
			Assert.Equal(expected.x, actual.x, 3);
			Assert.Equal(expected.y, actual.y, 3);
			Assert.Equal(expected.width, actual.width, 3);
			Assert.Equal(expected.height, actual.height, 3);
		}

		[Fact]
		public void AChildIsPlacedFromItsDesignRect_UnderEachMatcherKind()
		{
			GameLayout desk = mApp.ResourceManager.GetLayout(DeskLayout);
			Rect left = Design(DeskLayout, Left);
			Rect middle = Design(DeskLayout, Middle);
			Rect right = Design(DeskLayout, Right);
			// The panel is twice as wide as its design and as high, 10 pixels off the origin.
			Rect screen = new Rect(10, 20, desk.Width * 2, desk.Height);
			float scaleX = 2f;
			float device = mApp.ResourceManager.Scale;
			Assert.Equal(0.5f, device, 3);

			GUILayoutPanel panel = new GUILayoutPanel(mApp, "desk", DeskLayout);
			GUIImage plain = new GUIImage(mApp, Left, null);
			GUIImage stretched = new GUIImage(mApp, Left, null);
			stretched.OverrideMatcher = new GameStretchMatcher();
			GUIImage proportional = new GUIImage(mApp, Left, null);
			proportional.OverrideMatcher = new GameProportionalStrechLayoutMatcher();
			GUIImage anchoredRight = new GUIImage(mApp, Right, null);
			anchoredRight.OverrideMatcher = new GameCustomAnchorMatcher(new Vector2(1, 1));
			GUIImage relative = new GUIImage(mApp, Middle, null);
			relative.OverrideMatcher = new GameRelativeDistanceMatcher(mApp.ResourceManager);
			GUIImage guiRelative = new GUIImage(mApp, Middle, null);
			guiRelative.OverrideMatcher = new GUIRelativeDistanceMatcher(mApp);
			CellMatcher cellMatcher = new CellMatcher();
			cellMatcher.TotalCells = 4;
			cellMatcher.ActiveCells = 4;
			cellMatcher.Index = 2;
			GUIImage cell = new GUIImage(mApp, Left, null);
			cell.OverrideMatcher = cellMatcher;
			// The middle follows the edges of the two side columns placed before it.
			GUIImage between = new GUIImage(mApp, Middle, null);
			between.OverrideMatcher = new AppDeskMatcher(new GameStretchMatcher(), stretched.OverrideMatcher,
				anchoredRight.OverrideMatcher, new GameStretchMatcher());
			foreach (GUIComponent child in new GUIComponent[] { plain, stretched, proportional, anchoredRight, relative, guiRelative, cell, between })
			{
				panel.AddChild(child);
			}
			panel.OnLayout(screen);

			// Default placement scales x and width by 2 and y and height by 1, then adds the panel
			// origin (10, 20); a design x of 100 lands at 210.
			AssertRect(new Rect(10 + left.x * 2, 20 + left.y, left.width * 2, left.height), plain.Position);
			// GameStretchMatcher gives the same rect as the default placement.
			AssertRect(plain.Position, stretched.Position);
			// The proportional matcher's result here keeps the unscaled design size, centred on
			// the stretched rect.
			Rect fitted = new Rect(0, 0, left.width, left.height);
			fitted.center = stretched.Position.center;
			AssertRect(fitted, proportional.Position);
			// Anchor (1,1) keeps the design distances to the right and bottom edges and the
			// unscaled design size.
			AssertRect(new Rect(screen.xMax - (desk.Width - right.x), screen.yMax - (desk.Height - right.y), right.width, right.height), anchoredRight.Position);
			// GameRelativeDistanceMatcher keeps each edge's design distance to the panel edge
			// multiplied by the device scale 0.5; GUIRelativeDistanceMatcher below keeps those
			// distances unscaled.
			AssertRect(Rect.MinMaxRect(screen.x + middle.x * device, screen.y + middle.y * device,
				screen.xMax - (desk.Width - middle.xMax) * device, screen.yMax - (desk.Height - middle.yMax) * device), relative.Position);
			AssertRect(Rect.MinMaxRect(screen.x + middle.x, screen.y + middle.y, screen.xMax - (desk.Width - middle.xMax),
				screen.yMax - (desk.Height - middle.yMax)), guiRelative.Position);
			// Index 2 of 4 active cells: a quarter of the width, starting at half of it, with the
			// design y and height.
			AssertRect(new Rect(10 + screen.width / 2, 20 + left.y, screen.width / 4, left.height), cell.Position);
			// The middle's left edge is the stretched column's right edge plus the design gap
			// times 2, and its right edge is found the same way from the anchored column; those
			// columns are added first so their positions exist.
			Assert.Equal(stretched.Position.xMax + (middle.x - left.xMax) * scaleX, between.Position.xMin, 3);
			Assert.Equal(anchoredRight.Position.xMin - (right.x - middle.xMax) * scaleX, between.Position.xMax, 3);
			// DefaultSizeX and DefaultSizeY hold the unscaled design size.
			Assert.Equal(new Vector2(left.width, left.height), new Vector2(stretched.DefaultSizeX, stretched.DefaultSizeY));

			// A separator stretches along its length but keeps its thickness.
			GameLayout row = mApp.ResourceManager.GetLayout("Unity_PopUP_Table_Top");
			Rect sepDesign = Design("Unity_PopUP_Table_Top", "Unity_Image_Popup_Hor_Sep");
			GUILayoutPanel rowPanel = new GUILayoutPanel(mApp, "row", "Unity_PopUP_Table_Top");
			GUIImage separator = new GUIImage(mApp, "Unity_Image_Popup_Hor_Sep", null);
			separator.OverrideMatcher = new GameSeperatorMatcher();
			rowPanel.AddChild(separator);
			rowPanel.OnLayout(new Rect(0, 0, row.Width * 2, row.Height * 3));
			// A separator in a panel scaled 2 across and 3 down: length doubled, height kept,
			// centred where the design centre lands after scaling.
			Rect thin = new Rect(sepDesign.x * 2, 0, sepDesign.width * 2, sepDesign.height);
			thin.center = new Vector2(sepDesign.center.x * 2, sepDesign.center.y * 3);
			AssertRect(thin, separator.Position);
		}

		[Fact]
		public void AddChild_OfANameMissingFromTheLayout_Throws_WhileFillAndKnownNamesAreTaken()
		{
			GUILayoutPanel panel = new GUILayoutPanel(mApp, "desk", DeskLayout);
			panel.AddChild(new GUIImage(mApp, Left, null));
			// FillName is accepted though it is not an element of the layout.
			panel.AddChild(new GUIImage(mApp, GUILayoutPanel.FillName, null));

			// An unknown name throws an ArgumentException naming the element, and the child is not
			// added, leaving the two earlier ones.
			ArgumentException error = Assert.Throws<ArgumentException>(() => panel.AddChild(new GUIImage(mApp, "Unity_No_Such_Element", null)));
			Assert.Contains("Unity_No_Such_Element", error.Message);
			Assert.Equal(2, panel.Children.Count());
			// An unknown layout name is only detected at AddChild, not when the panel is
			// constructed.
			Assert.Throws<ArgumentException>(() => new GUILayoutPanel(mApp, "none", "No_Such_Layout").AddChild(new GUIImage(mApp, Left, null)));
		}

		[Fact]
		public void AHiddenParent_HidesItsChildren_DrawsNothingOfThem_AndBlocksTheirClicks()
		{
			GUILayoutPanel root = new GUILayoutPanel(mApp, "desk", DeskLayout);
			GUILayoutPanel parent = new GUILayoutPanel(mApp, Left, DeskLayout);
			VisibilityProbe probe = new VisibilityProbe(mApp, Middle);
			GUIButton button = new GUIButton(mApp, Right, "button");
			int clicks = 0;
			button.OnClick += () => clicks++;
			parent.AddChild(probe);
			parent.AddChild(button);
			root.AddChild(parent);
			root.OnLayout(new Rect(0, 0, 900, 620));
			Assert.Contains(Repaint(root), d => d.TextureName == "probe");

			parent.Visible = false;

			// Hiding the parent leaves the child's own Visible true but InheritedVisible false,
			// with one change notification.
			Assert.True(probe.Visible);
			Assert.False(probe.InheritedVisible);
			Assert.Equal(1, probe.Changes);
			List<GUIDraw> draws = Repaint(root);
			Assert.DoesNotContain(draws, d => d.TextureName == "probe" || d.TextureName == "button");
			// A click at the button's centre does nothing while an ancestor is hidden.
			Click(root, button.Position.center);
			Assert.Equal(0, clicks);

			parent.Visible = true;
			Assert.True(probe.InheritedVisible);
			// Showing the parent again notifies a second time and restores clicks.
			Assert.Equal(2, probe.Changes);
			Click(root, button.Position.center);
			Assert.Equal(1, clicks);
		}

		[Fact]
		public void ADisabledButton_RaisesNoClick_UntilEnabledAgain()
		{
			GUILayoutPanel root = new GUILayoutPanel(mApp, "desk", DeskLayout);
			GUIButton button = new GUIButton(mApp, Right, "button");
			int clicks = 0;
			int argClicks = 0;
			button.OnClick += () => clicks++;
			button.OnClickWithArgs += (sender, e) => { Assert.Same(button, sender); argClicks++; };
			root.AddChild(button);
			root.OnLayout(new Rect(0, 0, 900, 620));

			// SetEnabled(false) blocks both OnClick and OnClickWithArgs; setting Enabled to true
			// below lifts the block.
			button.SetEnabled(false);
			Click(root, button.Position.center);
			Assert.Equal(0, clicks);
			Assert.Equal(0, argClicks);

			button.Enabled = true;
			Click(root, button.Position.center);
			// A press outside released inside is no click.
			Pass(root, Event.Create(EventType.MouseDown, new Vector2(1, 1)));
			Pass(root, Event.Create(EventType.MouseUp, button.Position.center));
			// Only the click from Click counts; the press outside released inside added none.
			Assert.Equal(1, clicks);
			Assert.Equal(1, argClicks);
		}

		[Fact]
		public void TabCyclesTheFieldsOfTheTabEndPoint_AndEnterClicksTheDefaultButtonOnlyWhenEnabled()
		{
			GUIButton submit = new GUIButton(mApp, "Unity_Button_Signin", null);
			int submits = 0;
			submit.OnClick += () => submits++;
			FormPanel form = new FormPanel(mApp, submit);
			GUIListPanel fields = new GUIListPanel(mApp, "Unity_List_Fields");
			GUIField second = new GUIField(mApp, string.Empty, mApp.Resources.DefaultFont);
			GUIField first = new GUIField(mApp, string.Empty, mApp.Resources.DefaultFont);
			second.TabIndex = 1;
			first.TabIndex = 0;
			// Added out of tab order: TabIndex decides.
			fields.AddChild(second);
			fields.AddChild(first);
			form.AddChild(fields);
			form.AddChild(submit);
			GUIField outside = new GUIField(mApp, "Unity_Label_Caption", mApp.Resources.DefaultFont);
			form.AddChild(outside);
			// outside is disabled; the asserts below show Tab moves only between the two list
			// fields.
			outside.Enabled = false;
			form.OnLayout(new Rect(0, 0, 600, 600));
			int changes = 0;
			second.TextChanged += (s, e) => changes++;

			first.Focus();
			Key(form, "Tab");
			Type(form, "ab1");
			Assert.Equal("ab1", second.Text);
			Assert.Equal(string.Empty, first.Text);
			// Tab from first focused second; three typed characters gave three TextChanged events
			// and left first empty.
			Assert.Equal(3, changes);
			// From the last field, Tab cycles back to the first.
			Key(form, "Tab");
			Type(form, "x");
			Assert.Equal("x", first.Text);
			Assert.Equal("ab1", second.Text);

			// Return clicks the default Enter button only while that button is enabled.
			submit.Enabled = false;
			Key(form, "Return");
			Assert.Equal(0, submits);
			submit.Enabled = true;
			Key(form, "Return");
			Assert.Equal(1, submits);
		}

		[Fact]
		public void ALabelShowingATerm_ShowsTheTermsNewTextAfterTheTermsChange()
		{
			GUILayoutPanel root = new GUILayoutPanel(mApp, "desk", DeskLayout);
			GUILabel label = new GUILabel(mApp, Left, string.Empty, mApp.Resources.DefaultFont);
			GUIButton button = new GUIButton(mApp, Right, null);
			label.SetResourceText("welcome");
			button.SetTextResources(mApp.Resources.DefaultFont, TextAnchor.MiddleCenter, "login");
			root.AddChild(label);
			root.AddChild(button);
			root.OnLayout(new Rect(0, 0, 900, 620));

			AppTermsLanguageSource english = new AppTermsLanguageSource(null);
			english.AddValue("welcome", "Welcome");
			english.AddValue("login", "Sign in");
			// Setting LanguageResource is enough: the next repaint draws the new texts without
			// another layout or SetResourceText call.
			mApp.ResourceManager.LanguageResource = english;
			List<string> texts = Repaint(root).Select(d => d.Text).ToList();
			Assert.Contains("Welcome", texts);
			Assert.Contains("Sign in", texts);

			AppTermsLanguageSource german = new AppTermsLanguageSource(null);
			german.AddValue("welcome", "Willkommen");
			german.AddValue("login", "Anmelden");
			mApp.ResourceManager.LanguageResource = german;
			texts = Repaint(root).Select(d => d.Text).ToList();
			Assert.Contains("Willkommen", texts);
			Assert.Contains("Anmelden", texts);
			// No English text is left in the draws, and label.Text itself now reports the German
			// value.
			Assert.DoesNotContain("Welcome", texts);
			Assert.Equal("Willkommen", label.Text);
		}
	}
}
