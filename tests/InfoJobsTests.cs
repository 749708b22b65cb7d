using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The info column (news, FAQ, calendar) and the asset index page against the platform stand-in.
	/// </summary>
	[Collection("platform")]
	public class InfoJobsTests
	{
		/// <summary>
		/// The shared fixture; Host.Platform holds the server config and Host.BaseUrl forms request
		/// addresses.
		/// </summary>
		private readonly PlatformServerFixture mServer;

		public InfoJobsTests(PlatformServerFixture server)
		{
			mServer = server;
		}

		/// <summary>Starts the app with a config key of the server turned on for this start only.</summary>
		private PrivotiaApplication StartWith(string configKey)
		{
			mServer.Host.Platform.SetConfig(configKey, true);
			try
			{
				PrivotiaApplication app = StartTests.StartApp();
				// The key is switched back off only after the connection reports initialised, so
				// the start reads it while it is on.
				Assert.True(StartTests.RunFrames(app, () => app.Model.Connection.IsInitilzied));
				return app;
			}
			finally
			{
				// Runs in finally, so a failed start still leaves the key off for other tests.
				mServer.Host.Platform.SetConfig(configKey, false);
			}
		}

		private static void Send(PrivotiaApplication app, Event e)
		{
			// Each event goes between BeginGUI and EndGUI, so OnGUI handles it as the current GUI
			// event.
			EngineHost.BeginGUI(e);
			app.OnGUI();
			EngineHost.EndGUI();
		}

		/// <summary>Clicks the centre of the topmost draw of the last frame showing the text, as the player does.</summary>
		private static void Click(PrivotiaApplication app, string text)
		{
			// The last match is the topmost draw; Last throws when nothing showed the text.
			GUIDraw draw = GUI.Draws.Last(d => d.Text == text || d.TextureName == text);
			Send(app, Event.Create(EventType.MouseDown, draw.Rect.center));
			Send(app, Event.Create(EventType.MouseUp, draw.Rect.center));
			// A condition that is never true makes RunFrames run the full 0.3 s, letting
			// animations settle.
			StartTests.RunFrames(app, () => false, 0.3);
		}

		/// <summary>The sign-in popup opens over the screen after the start; the guest closes it.</summary>
		private static void CloseLogin(PrivotiaApplication app)
		{
			GUIUserPopup login = app.MainScreen.LoginDialog;
			// The close button is clicked only once the popup is fully open, and the test then
			// waits until it is fully closed.
			Assert.True(StartTests.RunFrames(app, () => login.IsPopped && !login.IsPopping));
			Click(app, "Unity_Image_IconX_Blue");
			Assert.True(StartTests.RunFrames(app, () => !login.IsPopped && !login.IsPopping));
		}

		private static void Type(PrivotiaApplication app, string text)
		{
			foreach (char c in text)
			{
				// Keys need no position; each character also gets its lower-case key code.
				Event e = Event.Create(EventType.KeyDown, Vector2.zero);
				e.character = c;
				e.keyCode = (KeyCode)char.ToLowerInvariant(c);
				Send(app, e);
			}
		}

		private static T Child<T>(GUILayoutPanel panel)
		{
			// Single throws unless the panel has exactly one child of that type.
			return panel.Children.OfType<T>().Single();
		}

		[Fact]
		public void News_ListsTheFirstFeed_AChosenFeed_AndReloadsOnLanguageChange()
		{
			PrivotiaApplication app = StartTests.StartApp();
			GUISyndicationReader reader = Child<GUISyndicationReader>(app.MainScreen.InfoContainer);
			GUICombobox feeds = Child<GUINewsSelectionContainer>(reader).NewsSelection;
			GUIScrollList items = Child<GUIScrollList>(reader);
			Assert.True(StartTests.RunFrames(app, () => items.Visible && items.Count > 0));
			Assert.Equal(new[] { "Market movers", "Currencies" }, feeds.Items.Select(i => ((GUILabel)i).Text));
			Assert.Equal(0, feeds.SelectedIndex);
			Assert.Equal(8, items.Count);
			// The calendar stays hidden while the config does not enable it.
			Assert.False(app.MainScreen.InfoContainer.WidgetCalendar.Visible);

			CloseLogin(app);
			// The first click opens the combo through its header, which shows the selected feed;
			// the second chooses the other feed's row.
			Click(app, "Market movers");
			Click(app, "Currencies");
			Assert.True(StartTests.RunFrames(app, () => items.Visible && items.Count == 3));
			string[] currencies = { "EUR/USD", "GBP/USD", "USD/JPY" };
			Assert.All(items, i => Assert.Contains(currencies, c => ((GUILabel)i).Text.StartsWith(c + " ")));

			string language = app.Model.Connection.CurrentLanguage;
			// The test switches to a different language and back, so the app ends in the language
			// it started with. Each change must reload the list with a new first row and reset the
			// feed to index 0.
			foreach (string next in new[] { language == "es" ? "en" : "es", language })
			{
				GUIComponent before = items.GetItem(0);
				app.Model.LangaugeModel.SetLanguage(next);
				Assert.True(StartTests.RunFrames(app, () => app.Model.Connection.CurrentLanguage == next && items.Visible && items.Count == 8 && !items.Contains(before)));
				Assert.Equal(0, feeds.SelectedIndex);
			}
		}

		[Fact]
		public void Faq_TypingFiltersTheQuestions_ChoosingOneShowsItsAnswer()
		{
			PrivotiaApplication app = StartTests.StartApp();
			GUICombobox search = Child<GUIFaqSearch>(app.MainScreen.InfoContainer).InputCombo;
			Assert.True(StartTests.RunFrames(app, () => search.Items.Count == 4));
			CloseLogin(app);

			GUIDraw field = GUI.Draws.Last(d => d.TextureName == "Unity_Image_FieldBG" && d.Rect.y > 500);
			Send(app, Event.Create(EventType.MouseDown, field.Rect.center - new Vector2(40, 0)));
			Send(app, Event.Create(EventType.MouseUp, field.Rect.center - new Vector2(40, 0)));
			Type(app, "DEP");
			// Upper-case "DEP" still matches "deposit"; rows whose FilterData is false are the
			// ones shown.
			Assert.Equal(new[] { "How do I deposit?" }, search.Items.Where(i => !i.FilterData).Select(i => ((GUILabel)i).Text));

			// The dropdown is opened before the question is chosen, and choosing it draws the
			// answer text.
			Click(app, "Unity_Button_Dropdown");
			Click(app, "How do I deposit?");
			Assert.Contains(GUI.Draws, d => d.Text == "Open My account, choose Deposit funds and pick a saved card or add a new one.");
		}

		[Fact]
		public void Calendar_ShowsThePlatformDate_WhenTheConfigEnablesIt_AndFollowsThePlatformPanel()
		{
			PrivotiaApplication app = StartWith("ShowCandle");
			GUILabel calendar = (GUILabel)app.MainScreen.InfoContainer.WidgetCalendar;
			Assert.True(calendar.Visible);

			GUIContainerPlatform platform = app.MainScreen.Desk.PlatfromContainer;
			// The calendar's visibility follows the platform panel: it hides on shutdown and
			// returns on turn-on, showing the server clock's date in the invariant culture.
			platform.ShutDown();
			Assert.False(calendar.Visible);
			platform.TurnOn();
			string today = app.Model.Connection.Time.Now.ToString("dddd, d MMMM yyyy", System.Globalization.CultureInfo.InvariantCulture);
			Assert.True(StartTests.RunFrames(app, () => calendar.Visible && calendar.Text == today));
		}

		[Fact]
		public void AssetIndex_EnabledOnceThePlatformHasAssets_ListsThemWithAssetViews()
		{
			PrivotiaApplication app = StartWith("HasAssetIndex");
			GameMainScreen screen = app.MainScreen;
			string item = app.NativeTerms.downloadApp.MainScreenIconAssetIndex;
			// Until the platform data is in, the page cannot be entered.
			Assert.False(screen.AssetIndexContainer.CanEnter());
			// The side menu item reaches full alpha once the page can be entered.
			Assert.True(StartTests.RunFrames(app, () => screen.AssetIndexContainer.CanEnter() && screen.SideMenu.GetItem(item).Alpha == 1f));

			CloseLogin(app);
			Click(app, "Unity_Button_Assets");
			Assert.True(screen.AssetIndexContainer.Visible);
			Assert.False(screen.Desk.Visible);
			string[] shown = screen.AssetIndexContainer.Children.OfType<GUIScrollList>().Single().OfType<GUIAssetView>()
				.Select(v => v.Children.OfType<GUILabel>().Single().Text).ToArray();
			// Both lists are sorted, so only the set of names is compared, not their order.
			Assert.Equal(app.Model.Connection.PlatformData.data.assets.Select(a => a.name).OrderBy(n => n), shown.OrderBy(n => n));
		}

		[Fact]
		public void SyndicationRequest_AMissingFeedOrABrokenDocumentGivesErrorsAndNoResult()
		{
			PrivotiaApplication app = StartTests.StartApp();
			// One address is a feed path the server lacks; the other is the FAQ API, which answers
			// with a document that is not a feed.
			AppSyndicationRequest missing = new AppSyndicationRequest(mServer.Host.BaseUrl + "/news/nosuch.rss");
			AppSyndicationRequest broken = new AppSyndicationRequest(mServer.Host.BaseUrl + "/api/Faq");
			int done = 0;
			app.Model.SyndicationReaderModel.RequestSyndication(missing, r => done++);
			app.Model.SyndicationReaderModel.RequestSyndication(broken, r => done++);
			// Both callbacks must run before the counts are checked, even though both requests
			// fail.
			Assert.True(StartTests.RunFrames(app, () => done == 2));
			Assert.NotNull(missing.Errors);
			Assert.Null(missing.Result);
			Assert.NotNull(broken.Errors);
			Assert.Null(broken.Result);
		}
	}
}
