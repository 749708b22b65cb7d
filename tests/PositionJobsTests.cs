/*
 * End-to-end checks of taking and managing positions. Each test starts a fresh application against
 * the local platform server, logs in, and drives it only through synthesized mouse events, then
 * runs frames until the screen or the model shows the expected state. The helpers build on each
 * other: Click sends layout and mouse events, Tree walks the component tree, and Shown and Row
 * find visible components. Trade, Press and ClickInRow chain these into the player's steps. The
 * last tests skip the clicking and feed parsed JSON records straight into models and list rows, to
 * check filtering and settlement arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// Taking positions and managing them, driven from the screen's controls as the player
	/// drives them, against the platform stand-in; then the rules these jobs rest on.
	/// </summary>
	[Collection("platform")]
	public class PositionJobsTests
	{
		/// <summary>
		/// Taking the fixture, even unused, makes xUnit start the shared server and point
		/// ServerSettings at it before any test here builds an application.
		/// </summary>
		public PositionJobsTests(PlatformServerFixture server)
		{
		}

		/// <summary>
		/// Each call builds a separate application instance, so a test that calls it twice has two
		/// sessions of the same account side by side.
		/// </summary>
		private static PrivotiaApplication Start(bool login = true)
		{
			PrivotiaApplication app = StartTests.StartApp();
			IPlatformConnection connection = app.Model.Connection;
			// Waits for the platform connection and for the loader to close; until then the menus
			// and the desk that the helpers click do not exist.
			Assert.True(StartTests.RunFrames(app, () => connection.IsPlatformReady && !app.MainScreen.LoadingAnimation.IsPopped));
			if (login)
			{
				connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
				// The login dialog closing is part of the condition, since clicks sent while it is
				// up would land on it.
				Assert.True(StartTests.RunFrames(app, () => connection.IsLoggedIn && !app.MainScreen.LoginDialog.IsPopped));
			}
			return app;
		}

		private static void Wait(PrivotiaApplication app, double seconds)
		{
			// A condition that never holds makes RunFrames use the full time, so the application
			// keeps updating and repainting throughout the wait.
			StartTests.RunFrames(app, () => false, seconds);
		}

		/// <summary>
		/// A press and a release on two frames, each event after a layout pass, as the player sends them.
		/// </summary>
		private static void Click(PrivotiaApplication app, Vector2 at)
		{
			// Press and release go on separate frames with a pause between them, so controls that
			// react to the press get a repaint before the release arrives.
			foreach (EventType type in new[] { EventType.MouseDown, EventType.MouseUp })
			{
				// Layout comes first in each pass, because the immediate-mode GUI calls OnGUI once
				// per event and lays out on the Layout event before it handles the mouse event.
				foreach (Event e in new[] { Event.Create(EventType.Layout, Vector2.zero), Event.Create(type, at) })
				{
					EngineHost.BeginGUI(e);
					app.OnGUI();
					EngineHost.EndGUI();
				}
				Wait(app, 0.05);
			}
		}

		private static void Click(PrivotiaApplication app, GUIComponent component)
		{
			// Aims at the center of the component's last on-screen rectangle.
			Click(app, component.ScreenPosition.center);
		}

		/// <summary>
		/// Clicks the topmost text of the last frame equal to text, inside area if given.
		/// </summary>
		private static void ClickText(PrivotiaApplication app, string text, Rect? area = null)
		{
			// Later draws paint over earlier ones, so the last matching draw is the one on top,
			// such as a dialog's button over the page behind it.
			GUIDraw draw = GUI.Draws.LastOrDefault(d => d.Text == text && (area == null || area.Value.Contains(d.Rect.center)));
			Assert.True(draw != null, "nothing on the screen shows " + text);
			Click(app, draw.Rect.center);
		}

		private static bool Shows(string text)
		{
			// Matches a substring of any drawn text, so fragments such as " > " or "0:0" find
			// composed captions.
			return GUI.Draws.Any(d => d.Text != null && d.Text.Contains(text));
		}

		private static IEnumerable<GUIComponent> Tree(GUIComponent component)
		{
			yield return component;
			// Only layout panels and scroll lists are descended into; a scroll list is itself
			// enumerable as its items.
			IEnumerable<GUIComponent> children = component is GUILayoutPanel ? ((GUILayoutPanel)component).Children : component as GUIScrollList;
			if (children != null)
			{
				foreach (GUIComponent child in children)
				{
					foreach (GUIComponent c in Tree(child))
					{
						yield return c;
					}
				}
			}
		}

		private static T Shown<T>(PrivotiaApplication app) where T : GUIComponent
		{
			// Hidden pages keep their components in the tree, so the first component visible
			// through all its parents is taken, or null if there is none.
			return Tree(app.MainScreen.Layout).OfType<T>().FirstOrDefault(c => c.InheritedVisible);
		}

		private static string Term(PrivotiaApplication app, string key)
		{
			return app.ResourceManager.InternalGetStringResource(key);
		}

		private static long[] OpenIds(PrivotiaApplication app, string game)
		{
			// Ids are held as strings on positions and parsed here, so tests can compare them with
			// numbers.
			return app.Model.GetPositionsByGameId(game).Select(p => p.GetId()).Select(long.Parse).ToArray();
		}

		/// <summary>
		/// Picks the mode on the top menu and presses Call (moving on to the next option if the
		/// current one has stopped taking positions), then Approve: returns the new position's id
		/// with the dialog in its cancel window.
		/// </summary>
		private static long Trade(PrivotiaApplication app, string game)
		{
			// The ids taken before pressing let the new position be found by difference.
			long[] before = OpenIds(app, game);
			Press(app, game, null);
			Assert.True(StartTests.RunFrames(app, () => OpenIds(app, game).Except(before).Any(), 10));
			// Single fails the test if more than one position appeared, such as after a repeated
			// approve.
			return OpenIds(app, game).Except(before).Single();
		}

		/// <summary>A CALL on the 60-second platform with the expiry (or the one selected), approved.</summary>
		private static long TradeSixtySeconds(PrivotiaApplication app, string expiry)
		{
			// The one-second wait lets the 60-second page build its expiry choices before one is
			// clicked by its text.
			Click(app, app.MainScreen.TopMenu.GetItem("sixtySeconds"));
			Wait(app, 1);
			if (expiry != null)
			{
				ClickText(app, expiry);
			}
			long[] before = OpenIds(app, "sixtySeconds");
			// Takes the first position button on the visible side container; unlike Press, it does
			// not check whether the option is near its end.
			Click(app, Tree(Shown<GUIBinarySideContainerBase>(app)).OfType<GUIPositionButton>().First().All);
			// Approval waits for the dialog both to be up and to draw text containing " > ", the
			// same condition Press uses.
			Assert.True(StartTests.RunFrames(app, () => app.MainScreen.ConfirmationDialog.IsPopped && Shows(" > "), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve));
			Assert.True(StartTests.RunFrames(app, () => OpenIds(app, "sixtySeconds").Except(before).Any(), 10));
			return OpenIds(app, "sixtySeconds").Except(before).Single();
		}

		private static void Press(PrivotiaApplication app, string game, decimal? stake)
		{
			Click(app, app.MainScreen.TopMenu.GetItem(game));
			Assert.True(StartTests.RunFrames(app, () => Shown<GUIBinarySideContainerBase>(app) != null, 5));
			GUIBinarySideContainerBase side = Shown<GUIBinarySideContainerBase>(app);
			Wait(app, 0.5);
			// An option about to stop taking positions leaves no time to manage the position: the
			// user picks the next expiry.
			AppPlatformBinaryOption option = Shown<GUIContainerPlatformBinary>(app).SelectedOption;
			// An option counts as too close to its end when its end falls before the model's
			// current time plus noPositionTime plus two minutes. With noPositionTime 1, an option
			// ending 2.5 minutes from now is passed over for the next one.
			if (GameCommon.UnixTimeStampToDateTime(option.endDateTimestamp.Value) < app.Model.Time.UtcNow.AddMinutes(option.noPositionTime.Value + 2))
			{
				Shown<GUIPlatformBinaryTopView>(app).SelectNext();
				Wait(app, 0.5);
			}
			if (stake.HasValue)
			{
				// The stake is set on the container directly, not typed, and only when one is
				// given; otherwise the default stays.
				Shown<GUIContainerPlatformBinary>(app).SetPrice(stake.Value);
			}
			// The side container found before any expiry change is reused to find the button.
			Click(app, Tree(side).OfType<GUIPositionButton>().First().All);
			ConfirmationDialog dialog = app.MainScreen.ConfirmationDialog;
			Assert.True(StartTests.RunFrames(app, () => dialog.IsPopped && Shows(" > "), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve));
		}

		private static GUIStreamingListItemBase Row(PrivotiaApplication app, long id)
		{
			// A position's row is matched by its id in string form, and only while visible, so a
			// row on a hidden page is not returned.
			return Tree(app.MainScreen.Layout).OfType<GUIStreamingListItemBase>()
				.FirstOrDefault(r => r.InheritedVisible && r.StreamPosition.GetId() == id.ToString());
		}

		/// <summary>
		/// Presses the row's button (shown by the game's rules, refreshed every 0.1 s) until its dialog opens.
		/// </summary>
		private static void ClickInRow(PrivotiaApplication app, long id, string term, GUIComponent dialog)
		{
			string text = Term(app, term);
			// The button is looked up afresh on each call, because the row and its draws may be
			// rebuilt between frames. It must be the last matching text inside the row's
			// rectangle.
			Func<GUIDraw> button = () => Row(app, id) == null ? null : GUI.Draws.LastOrDefault(d => d.Text == text && Row(app, id).ScreenPosition.Contains(d.Rect.center));
			// Up to three tries, since a click can land on a button that has just been rebuilt and
			// do nothing. Each try waits up to 3 s for the button and 1 s for the dialog.
			for (int i = 0; i < 3 && !dialog.IsPopped; i++)
			{
				Assert.True(StartTests.RunFrames(app, () => button() != null, 3));
				Click(app, button().Rect.center);
				StartTests.RunFrames(app, () => dialog.IsPopped, 1);
			}
			Assert.True(dialog.IsPopped);
		}

		[Fact]
		public void CallOnEachBinaryMode_IsConfirmedWithTheLiveRate_TakenByTheServer_AndOffersTheCancelWindow()
		{
			PrivotiaApplication app = Start();
			ConfirmationDialog dialog = app.MainScreen.ConfirmationDialog;
			// The three modes run on one session, and each Trade's difference of ids covers only
			// that mode's new position.
			foreach (string game in new[] { "binary", "longTerm", "pairs" })
			{
				long id = Trade(app, game);
				// The answer came at once: the cancel window counts down from ConfirmationCountDownTime.
				Assert.True(StartTests.RunFrames(app, () => Shows("0:0"), 3));
				// Approving in the window closes the dialog and keeps the position open, unlike
				// cancel.
				ClickText(app, Term(app, app.NativeTerms.mobileApps.approve));
				Assert.True(StartTests.RunFrames(app, () => !dialog.IsPopped, 3));
				Assert.Contains(id, OpenIds(app, game));
			}

			// Data it cannot fill (no option or asset) leaves the error showing, without the
			// buttons or the cancel countdown, whichever mode was asked for.
			foreach (Action<AppTakePositionData> enter in new Action<AppTakePositionData>[] { dialog.EnterDataMode, dialog.EnterCancelMode })
			{
				dialog.Open();
				enter(new AppTakePositionData("binary", null, null, 10M, GamePositionDirection.Call));
				Assert.True(StartTests.RunFrames(app, () => Shows(Term(app, app.NativeTerms.mobileApps.errorOperationFailed)), 3));
				// Neither the approve button nor a countdown may be drawn inside the dialog's
				// rectangle while the error shows.
				Assert.DoesNotContain(GUI.Draws, d => d.Text != null && dialog.ScreenPosition.Contains(d.Rect.center)
					&& (d.Text == Term(app, app.NativeTerms.mobileApps.approve) || d.Text.StartsWith("0:0")));
				// The dialog closes on its own after the error.
				Assert.True(StartTests.RunFrames(app, () => !dialog.IsPopped, 5));
			}

			// A stake inside the option's limits but above the balance: the server's error shows.
			long[] before = OpenIds(app, "binary");
			Press(app, "binary", 1999M);
			// The refusal text is read from the server's own English terms resource, so the check
			// follows whatever the server sends for insufficient funds.
			string refusal = (string)System.Text.Json.Nodes.JsonNode.Parse(PlatformServer.Platform.ReadResource("PlatformServer.terms.en.json"))["server"]["insufficientFunds"];
			Assert.True(StartTests.RunFrames(app, () => Shows(refusal), 5));
			Assert.True(StartTests.RunFrames(app, () => !dialog.IsPopped, 5));
			// The refused stake must add no position: the id list is the same as before.
			Assert.Equal(before, OpenIds(app, "binary"));
		}

		[Fact]
		public void SixtySecondTrade_WithTheChosenExpiry_CountsDownInTheOpenList()
		{
			PrivotiaApplication app = Start();
			// "120" is clicked as on-screen text on the 60-second page, which selects that expiry.
			long id = TradeSixtySeconds(app, "120");
			App60SecPlatformPosition position = (App60SecPlatformPosition)app.Model.GetPositionsByGameId("sixtySeconds").First(p => long.Parse(p.GetId()) == id);
			// The model's record spans exactly 120 seconds, compared to zero decimals.
			Assert.Equal(120, (position.endDate.Value - position.startDate.Value).TotalSeconds, 0);

			Func<int> secondsShown = () =>
			{
				GUIStreamingListItemBase row = Row(app, position.id.Value);
				// The countdown cell is the first text inside the row made only of up to three
				// digits.
				GUIDraw cell = row == null ? null : GUI.Draws.FirstOrDefault(d => d.Text != null && row.ScreenPosition.Contains(d.Rect.center) && d.Text.All(char.IsDigit) && d.Text.Length <= 3);
				return cell == null ? -1 : int.Parse(cell.Text);
			};
			Assert.True(StartTests.RunFrames(app, () => secondsShown() > 0, 5));
			int first = secondsShown();
			// The range allows for seconds already passed since the trade, with a small margin
			// above 120.
			Assert.InRange(first, 100, 123);
			// Within 5 s of frames, the shown number must fall by two or three from the first
			// reading, which shows it follows real time rather than staying fixed.
			Assert.True(StartTests.RunFrames(app, () => secondsShown() > first - 4 && secondsShown() < first - 1, 5));
		}

		[Fact]
		public void CancelInsideTheWindow_ClosesThePosition_AndTheExpiredListShowsItRefunded()
		{
			PrivotiaApplication app = Start();
			// Trade sets no stake, so this is the default stake. A canceled position pays back its
			// whole amount, so amount and payout both equal it.
			decimal amount = 5M;
			long id = Trade(app, "binary");
			// The cancel button is the one in the confirmation dialog, pressed while its window is
			// open.
			ClickText(app, Term(app, app.NativeTerms.mobileApps.cancel));
			Assert.True(StartTests.RunFrames(app, () => Shows(Term(app, app.NativeTerms.mobileApps.canceled)), 3));
			Assert.True(StartTests.RunFrames(app, () => !OpenIds(app, "binary").Contains(id), 5));

			GUIContainerPositionInfo desk = app.MainScreen.Desk.PositionInfoContainer;
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 5));
			desk.Positions.SelectAndInvoke("expired");
			// The Tag of an expired row holds its record; the row for the canceled id appears once
			// the list has loaded from the server.
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredPositionListItem>().Any(r => ((AppExpiredBinaryPosition)r.Tag).id == id), 5));
			AppExpiredBinaryPosition expired = (AppExpiredBinaryPosition)Tree(desk).OfType<GUIExpiredPositionListItem>().First(r => ((AppExpiredBinaryPosition)r.Tag).id == id).Tag;
			Assert.Equal(amount, expired.amount);
			Assert.Equal(amount, expired.payout);
		}

		[Fact]
		public void OpenPositions_DeskAndPage_ListTheCustomersPositionsOnLogin_WithProfitsAndTheBadgeCount()
		{
			// The first session trades and is left running; only the id is kept.
			long id = Trade(Start(), "binary");
			// Another session of the customer lists it on the desk as soon as it logs in.
			PrivotiaApplication app = Start();
			// The second session never traded, so the row can only come from the server's list
			// loaded at login.
			Assert.True(StartTests.RunFrames(app, () => Row(app, id) != null, 3));
			// The count must appear among the drawn texts, where the menu badge shows it.
			Assert.True(StartTests.RunFrames(app, () => Shows(app.Model.CountOpenPositions().ToString()), 3));

			Click(app, app.MainScreen.SideMenu.GetItem(app.NativeTerms.downloadApp.MainScreenOpenPositions));
			GUIMainPositionsContainer page = app.MainScreen.PositionsContainer;
			Assert.True(page.Visible);
			// The area limits the click to the positions page, since the same text may be drawn
			// elsewhere on screen.
			ClickText(app, Term(app, app.NativeTerms.mobileApps.binaryOption), page.ScreenPosition);
			Assert.True(StartTests.RunFrames(app, () => Row(app, id) != null && Tree(page).Contains(Row(app, id)), 5));
			GUIOpenPositionContainer list = page.mInnerScreen.mOpenContainer;
			// The page's estimated profit total, formatted as currency, must be drawn.
			Assert.True(StartTests.RunFrames(app, () => Shows(app.Model.FormatCurrency(list.GetEstimatedProfits())), 3));

			// Signed out, the menu's badge goes; signed in again with the same positions, it comes back.
			GUITabItem tab = (GUITabItem)app.MainScreen.SideMenu.GetItem(app.NativeTerms.downloadApp.MainScreenOpenPositions);
			app.Model.Connection.Logout();
			Assert.True(StartTests.RunFrames(app, () => !tab.NotificationCaption.Visible, 3));
			app.Model.Connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
			// The expected badge text is capped at 99: with 120 open positions it reads 99.
			Assert.True(StartTests.RunFrames(app, () => app.Model.Connection.IsLoggedIn && tab.NotificationCaption.Visible
				&& tab.NotificationCaption.Text == Math.Min(app.Model.CountOpenPositions(), 99).ToString(), 5));
		}

		[Fact]
		public void SellFromTheRow_ShowsTheServersPrice_AndSellsAtIt()
		{
			PrivotiaApplication app = Start();
			long id = Trade(app, "pairs");
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));
			GUISellDialog dialog = app.MainScreen.SellDialog;
			ClickInRow(app, id, app.NativeTerms.mobileApps.sell, dialog);
			// The price from the server, then the sale at it.
			Assert.True(StartTests.RunFrames(app, () => dialog.IsPopped && GUI.Draws.Any(d => d.Text != null && d.Text.StartsWith("$") && dialog.SellLayout.ScreenPosition.Contains(d.Rect.center)), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.sell), dialog.ScreenPosition);
			Assert.True(StartTests.RunFrames(app, () => Shows(Term(app, app.NativeTerms.mobileApps.successfulOperation)), 5));
			Assert.True(StartTests.RunFrames(app, () => !OpenIds(app, "pairs").Contains(id), 5));
		}

		[Fact]
		public void RolloverAndDoubleUp_FromTheRow_AreSentAndTheListFollows()
		{
			PrivotiaApplication app = Start();
			long id = Trade(app, "binary");
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));
			// The position is re-read from the model on every call, because a rollover changes its
			// fields and the test compares them before and after.
			Func<AppBinaryPlatformPosition> position = () => app.Model.GetPositionsByGameId("binary").Cast<AppBinaryPlatformPosition>().First(p => p.id == id);
			// The original option id, to detect that the rollover moved the position to another
			// option.
			long option = position().optionId.Value;

			GUIRolloverDialog rollover = app.MainScreen.RolloverDialog;
			ClickInRow(app, id, app.NativeTerms.mobileApps.rollover, rollover);
			// The first option the model offers for rolling this position over is the one the
			// dialog prices.
			AppPlatformOptionBase later = app.Model.BinaryGameModel.GetAvailableOptions(position()).Cast<AppPlatformBinaryOption>().First();
			// The dialog must show the payout on the doubled stake of 10. With a profit of 75,
			// that is 10 × 175 / 100 = 17.50.
			Assert.True(StartTests.RunFrames(app, () => rollover.IsPopped && Shows(app.Model.FormatCurrency(10M * (100 + ((AppPlatformBinaryOption)later).profit.Value) / 100M)), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve), rollover.ScreenPosition);
			// The rollover takes the amount again: the stake doubles, the expiry moves on.
			Assert.True(StartTests.RunFrames(app, () => position().optionId != option && position().amount == 10M, 5));

			// Snapshot taken before the double-up, whose result is a new position rather than a
			// changed one.
			long[] before = OpenIds(app, "binary");
			Assert.True(StartTests.RunFrames(app, () => !rollover.IsPopped, 5));
			GUIDoubleUpDialog doubleUp = app.MainScreen.DoubleUpDialog;
			ClickInRow(app, id, app.NativeTerms.mobileApps.doubleup, doubleUp);
			// Its description panel shows the caption and the description.
			Assert.True(StartTests.RunFrames(app, () => Shows(Term(app, app.NativeTerms.downloadApp.DoubleYourInvestment))
				&& Shows(Term(app, app.NativeTerms.downloadApp.doubleupCOnfirmationPopupDescription)), 3));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve), doubleUp.ScreenPosition);
			Assert.True(StartTests.RunFrames(app, () => OpenIds(app, "binary").Except(before).Any(), 5));
			// The doubled position is the one id missing from the snapshot; it must copy the
			// rolled position's option and amount.
			AppBinaryPlatformPosition doubled = app.Model.GetPositionsByGameId("binary").Cast<AppBinaryPlatformPosition>().First(p => !before.Contains(p.id.Value));
			Assert.Equal(position().optionId, doubled.optionId);
			Assert.Equal(position().amount, doubled.amount);
		}

		[Fact]
		public void ExpiredPositionsAndRates_NeedAUser_ThenListPagesFromTheServer()
		{
			// No login here, so the expired and rates tabs must first refuse and ask for one.
			PrivotiaApplication app = Start(false);
			GUIContainerPositionInfo desk = app.MainScreen.Desk.PositionInfoContainer;
			foreach (string tab in new[] { "expired", "rates" })
			{
				desk.Positions.SelectAndInvoke(tab);
				// Either state counts, since the login dialog may still be animating in.
				Assert.True(app.MainScreen.LoginDialog.IsPopped || app.MainScreen.LoginDialog.IsPopping);
				// The tab selection stays on open positions after the refusal.
				Assert.Equal("open", desk.Positions.SelectedItem);
			}
			app.Model.Connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
			Assert.True(StartTests.RunFrames(app, () => app.Model.Connection.IsLoggedIn));
			Trade(app, "binary");
			// Canceling the new trade in its window makes sure at least one expired record exists
			// for this customer.
			ClickText(app, Term(app, app.NativeTerms.mobileApps.cancel));
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));

			// The filter bar's combos stay inside the desk's positions column on both tabs.
			Func<bool> barInside = () => Tree(desk).OfType<GUIExpiredPositionSelection>().Where(b => b.InheritedVisible)
				.All(b => b.From.ScreenPosition.xMin >= desk.ScreenPosition.xMin - 0.5f && b.Asset.ScreenPosition.xMax <= desk.ScreenPosition.xMax + 0.5f);
			desk.Positions.SelectAndInvoke("expired");
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredPositionListItem>().Any(), 5));
			Assert.True(barInside());

			// The filter bar's date and asset narrow the server's page.
			Func<DateTime?, int?, AppExpiredBinaryPosition[]> page = (from, assetId) =>
			{
				IEnumerable<AppExpiredPositionBase> data = null;
				app.Model.BinaryGameModel.GetExpiredPositions(0, 20, from, assetId, args => data = args.Data.ToArray());
				Assert.True(StartTests.RunFrames(app, () => data != null, 5));
				return data.Cast<AppExpiredBinaryPosition>().ToArray();
			};
			AppExpiredBinaryPosition[] all = page(null, null);
			int asset = all[0].assetId.Value;
			// Filtering by the first record's asset keeps only that asset and still includes that
			// record.
			Assert.All(page(null, asset), p => Assert.Equal(asset, p.assetId));
			Assert.Contains(page(null, asset), p => p.id == all[0].id);
			// A start date two days past today in UTC leaves no record.
			Assert.Empty(page(DateTime.UtcNow.Date.AddDays(2), null));

			desk.Positions.SelectAndInvoke("rates");
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredRateListItem>().Any(), 5));
			Assert.True(barInside());

			// A 60-second position, canceled in its window, is listed under that game.
			long sixty = TradeSixtySeconds(app, null);
			ClickText(app, Term(app, app.NativeTerms.mobileApps.cancel));
			Assert.True(StartTests.RunFrames(app, () => !OpenIds(app, "sixtySeconds").Contains(sixty) && !app.MainScreen.ConfirmationDialog.IsPopped, 8));
			desk.Positions.SelectAndInvoke("expired");
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredPositionListItem>().Any(r => ((AppExpiredBinaryPosition)r.Tag).id == sixty), 5));
		}

		/// <summary>
		/// One complete expired-rate record, the baseline in which each case below changes one
		/// thing.
		/// </summary>
		private const string RateRecord = "{\"startDateFormatted\":\"13/12 10:00\",\"endDateFormatted\":\"13/12 10:05\",\"isActive\":false,\"hasEnded\":true," +
			"\"id\":7,\"ownedBy\":\"demo\",\"startDate\":\"2026-12-13 10:00:00\",\"endDate\":\"2026-12-13 10:05:00\",\"profit\":75,\"loss\":10," +
			"\"color\":\"green\",\"suspended\":false,\"lastPositionTime\":\"10:04\",\"noPositionTime\":\"1\",\"pricePer\":\"1\",\"noRolloverTime\":\"2\"," +
			"\"maxBuyOutTime\":\"2\",\"optionType\":\"binary\",\"endRate\":1.105,\"tailDigits\":5,\"assetName\":\"EUR/USD\",\"assetId\":1}";

		/// <summary>
		/// The expired rates reach the caller through the main model only as complete records: one
		/// field missing (text, number or flag), a null entry, or an error leaves them out.
		/// </summary>
		[Fact]
		public void ExpiredRates_KeepOnlyRecordsWithEveryField()
		{
			// The application is built with only Awake, which is enough for the model; there is no
			// Start and no server.
			PrivotiaApplication app = new GameObject("position-rules").AddComponent<PrivotiaApplication>();
			app.Awake();
			AppMainModel model = new AppMainModel(app, new TradingRulesTests.FakeConnection().Proxy, null, null);
			Func<string, string, int> kept = (records, errors) =>
			{
				ExpiredRatesEventArgs args = null;
				// The action is created and its callback stores the arguments for the count below.
				GetExpiredRatesAction action = (GetExpiredRatesAction)model.GetExpiredRates(0, 20, null, null, a => args = a);
				AppExpiredRatesObject result = new AppExpiredRatesObject();
				// The records are parsed as a JSON array, then handed to the action together with
				// the error string.
				PlatformJsonParser.Parse("[" + records + "]", result);
				action.ProccessResponse(result, errors);
				return args.Data.Count();
			};
			Assert.Equal(1, kept(RateRecord, null));
			// Each entry removes one field: a text, a number, a flag, and the last field together
			// with its leading comma, so the JSON stays valid.
			foreach (string field in new[] { "\"color\":\"green\",", "\"profit\":75,", "\"suspended\":false,", ",\"assetId\":1" })
			{
				// Of the complete record and the damaged copy, only one survives.
				Assert.Equal(1, kept(RateRecord + "," + RateRecord.Replace(field, string.Empty), null));
			}
			// A null between two complete records is dropped and both records are kept.
			Assert.Equal(2, kept(RateRecord + ",null," + RateRecord, null));
			// An error string drops the whole response, even with a complete record.
			Assert.Equal(0, kept(RateRecord, "sessionLost"));
		}

		/// <summary>
		/// Settlement as the program shows it: the expired row says won, lost or tie from the strike
		/// and expiry rates and the position's side, with what was paid back; the open list's
		/// estimate at that rate is that payout less the stake (profit in the money, the refund
		/// out of it, the stake back at the strike).
		/// </summary>
		[Fact]
		public void Settlement_ShowsWonLostOrTie_AndTheOpenEstimateIsThePayoutLessTheStake()
		{
			PrivotiaApplication app = Start(false);
			AppBinaryGame game = app.Model.BinaryGameModel;
			AppPlatformAssetData asset = game.OptionFilter.TradableAssets().First();
			AppPlatformBinaryOption option = (AppPlatformBinaryOption)game.OptionFilter.AssetAvailableOptions(asset.id.Value).First();
			// Payout on a win with a stake of 10: with a profit of 75, 10 × 175 / 100 = 17.5. On a
			// loss, the payout is the loss percent of the stake, so a loss of 10 gives 1.
			decimal won = 10M * (100 + option.profit.Value) / 100M;
			decimal lost = 10M * option.loss.Value / 100M;
			// With the strike rate at 1.1, a call expiring at 1.2 and a put at 1.0 win, and a put
			// at 1.2 loses. A call ending at 1.1 ties and gets the stake of 10 back.
			foreach (Tuple<string, decimal, string, decimal> c in new[] {
				Tuple.Create("call", 1.2M, "won", won), Tuple.Create("put", 1.2M, "lost", lost),
				Tuple.Create("put", 1.0M, "won", won), Tuple.Create("call", 1.1M, "tie", 10M) })
			{
				// The fields shared by the expired record and the open position, so both describe
				// the same trade.
				string common = "\"id\":1,\"assetId\":" + asset.id + ",\"position\":\"" + c.Item1 + "\",\"amount\":10,\"rate\":1.1,";
				AppExpiredBinaryPosition expired = new AppExpiredBinaryPosition();
				// Decimals are written with the invariant culture, so the JSON keeps a dot
				// whatever the machine's culture.
				PlatformJsonParser.Parse("{" + common + "\"expiryRate\":" + c.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture) +
					",\"payout\":" + c.Item4.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"dateTimestamp\":1}", expired);
				// A list row is built without being shown, just to read its labels; null is passed
				// as its last argument.
				GUILabel[] cells = Tree(new GUIExpiredPositionListItem(app, expired, null)).OfType<GUILabel>().ToArray();
				// Labels are read by position: the tenth holds the outcome word and the ninth the
				// formatted payout, so reordering the row's cells breaks these indexes.
				Assert.Equal(c.Item3, cells[9].Text);
				Assert.Equal(app.Model.FormatCurrency(c.Item4), cells[8].Text);

				AppBinaryPlatformPosition open = new AppBinaryPlatformPosition();
				PlatformJsonParser.Parse("{" + common + "\"optionId\":" + option.id + "}", open);
				// The estimate at the expiry rate is the payout less the stake. A tie gives 0, a
				// win 7.5 with profit 75, and a loss −9 with loss 10.
				Assert.Equal(c.Item4 - 10M, game.GetEstimatedProfit(open, c.Item2));
			}
		}
	}
}
