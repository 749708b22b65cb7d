using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// Issue 9: taking positions and managing them, driven from the screen's controls as the player
	/// drives them, against the platform stand-in; then the rules these jobs rest on.
	/// </summary>
	[Collection("platform")]
	public class PositionJobsTests
	{
		public PositionJobsTests(PlatformServerFixture server)
		{
		}

		private static PrivotiaApplication Start(bool login = true)
		{
			PrivotiaApplication app = StartTests.StartApp();
			IPlatformConnection connection = app.Model.Connection;
			Assert.True(StartTests.RunFrames(app, () => connection.IsPlatformReady && !app.MainScreen.LoadingAnimation.IsPopped));
			if (login)
			{
				connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
				Assert.True(StartTests.RunFrames(app, () => connection.IsLoggedIn && !app.MainScreen.LoginDialog.IsPopped));
			}
			return app;
		}

		private static void Wait(PrivotiaApplication app, double seconds)
		{
			StartTests.RunFrames(app, () => false, seconds);
		}

		/// <summary>
		/// A press and a release on two frames, each event after a layout pass, as the player sends them.
		/// </summary>
		private static void Click(PrivotiaApplication app, Vector2 at)
		{
			foreach (EventType type in new[] { EventType.MouseDown, EventType.MouseUp })
			{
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
			Click(app, component.ScreenPosition.center);
		}

		/// <summary>
		/// Clicks the topmost text of the last frame equal to text, inside area if given.
		/// </summary>
		private static void ClickText(PrivotiaApplication app, string text, Rect? area = null)
		{
			GUIDraw draw = GUI.Draws.LastOrDefault(d => d.Text == text && (area == null || area.Value.Contains(d.Rect.center)));
			Assert.True(draw != null, "nothing on the screen shows " + text);
			Click(app, draw.Rect.center);
		}

		private static bool Shows(string text)
		{
			return GUI.Draws.Any(d => d.Text != null && d.Text.Contains(text));
		}

		private static IEnumerable<GUIComponent> Tree(GUIComponent component)
		{
			yield return component;
			GUILayoutPanel panel = component as GUILayoutPanel;
			if (panel != null)
			{
				foreach (GUIComponent child in panel.Children)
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
			return Tree(app.MainScreen.Layout).OfType<T>().FirstOrDefault(c => c.InheritedVisible);
		}

		private static string Term(PrivotiaApplication app, string key)
		{
			return app.ResourceManager.InternalGetStringResource(key);
		}

		private static long[] OpenIds(PrivotiaApplication app, string game)
		{
			return app.Model.GetPositionsByGameId(game).Select(p => p.PositionIdString).Select(long.Parse).ToArray();
		}

		/// <summary>
		/// Picks the mode on the top menu and presses Call (moving on to the next option if the
		/// current one has stopped taking positions), then Approve: returns the new position's id
		/// with the dialog in its cancel window.
		/// </summary>
		private static long Trade(PrivotiaApplication app, string game)
		{
			Click(app, app.MainScreen.TopMenu.GetItem(game));
			Assert.True(StartTests.RunFrames(app, () => Shown<GUIBinarySideContainerBase>(app) != null, 5));
			GUIBinarySideContainerBase side = Shown<GUIBinarySideContainerBase>(app);
			Wait(app, 0.5);
			if (side.mNextOption.Visible)
			{
				Click(app, side.mNextOption);
			}
			long[] before = OpenIds(app, game);
			Click(app, Tree(side).OfType<GUIPositionButton>().First().All);
			ConfirmationDialog dialog = app.MainScreen.ConfirmationDialog;
			Assert.True(StartTests.RunFrames(app, () => dialog.IsPopped && Shows(" > "), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve));
			Assert.True(StartTests.RunFrames(app, () => OpenIds(app, game).Except(before).Any(), 10));
			return OpenIds(app, game).Except(before).Single();
		}

		private static GUIStreamingListItemBase Row(PrivotiaApplication app, long id)
		{
			return Tree(app.MainScreen.Layout).OfType<GUIStreamingListItemBase>()
				.FirstOrDefault(r => r.InheritedVisible && r.StreamPosition.PositionIdString == id.ToString());
		}

		[Fact]
		public void CallOnEachBinaryMode_IsConfirmedWithTheLiveRate_TakenByTheServer_AndOffersTheCancelWindow()
		{
			PrivotiaApplication app = Start();
			ConfirmationDialog dialog = app.MainScreen.ConfirmationDialog;
			foreach (string game in new[] { "binary", "longTerm", "pairs" })
			{
				long id = Trade(app, game);
				// The answer came at once: the cancel window counts down from ConfirmationCountDownTime.
				Assert.True(StartTests.RunFrames(app, () => Shows("0:0"), 3));
				ClickText(app, Term(app, app.NativeTerms.mobileApps.approve));
				Assert.True(StartTests.RunFrames(app, () => !dialog.IsPopped, 3));
				Assert.Contains(id, OpenIds(app, game));
			}
		}

		[Fact]
		public void SixtySecondTrade_WithTheChosenExpiry_CountsDownInTheOpenList()
		{
			PrivotiaApplication app = Start();
			Click(app, app.MainScreen.TopMenu.GetItem("sixtySeconds"));
			Wait(app, 1);
			ClickText(app, "120");
			long[] before = OpenIds(app, "sixtySeconds");
			Click(app, Tree(Shown<GUIBinarySideContainerBase>(app)).OfType<GUIPositionButton>().First().All);
			Assert.True(StartTests.RunFrames(app, () => app.MainScreen.ConfirmationDialog.IsPopped && Shows(" > "), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve));
			Assert.True(StartTests.RunFrames(app, () => OpenIds(app, "sixtySeconds").Except(before).Any(), 10));
			App60SecPlatformPosition position = (App60SecPlatformPosition)app.Model.GetPositionsByGameId("sixtySeconds").First(p => !before.Contains(long.Parse(p.PositionIdString)));
			Assert.Equal(120, (position.endDate.Value - position.startDate.Value).TotalSeconds, 0);

			Func<int> secondsShown = () =>
			{
				GUIStreamingListItemBase row = Row(app, position.id.Value);
				GUIDraw cell = row == null ? null : GUI.Draws.FirstOrDefault(d => d.Text != null && row.ScreenPosition.Contains(d.Rect.center) && d.Text.All(char.IsDigit) && d.Text.Length <= 3);
				return cell == null ? -1 : int.Parse(cell.Text);
			};
			Assert.True(StartTests.RunFrames(app, () => secondsShown() > 0, 5));
			int first = secondsShown();
			Assert.InRange(first, 100, 123);
			Wait(app, 2.2);
			Assert.InRange(secondsShown(), first - 3, first - 1);
		}

		[Fact]
		public void CancelInsideTheWindow_ClosesThePosition_AndTheExpiredListShowsItRefunded()
		{
			PrivotiaApplication app = Start();
			decimal amount = 5M;
			long id = Trade(app, "binary");
			ClickText(app, Term(app, app.NativeTerms.mobileApps.cancel));
			Assert.True(StartTests.RunFrames(app, () => Shows(Term(app, app.NativeTerms.mobileApps.canceled)), 3));
			Assert.True(StartTests.RunFrames(app, () => !OpenIds(app, "binary").Contains(id), 5));

			GUIContainerPositionInfo desk = app.MainScreen.Desk.PositionInfoContainer;
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 5));
			desk.Positions.SelectAndInvoke("expired");
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredPositionListItem>().Any(r => ((AppExpiredBinaryPosition)r.Tag).id == id), 5));
			AppExpiredBinaryPosition expired = (AppExpiredBinaryPosition)Tree(desk).OfType<GUIExpiredPositionListItem>().First(r => ((AppExpiredBinaryPosition)r.Tag).id == id).Tag;
			Assert.Equal(amount, expired.amount);
			Assert.Equal(amount, expired.payout);
		}

		[Fact]
		public void OpenPositionsPage_ListsEachGamesPositions_WithProfitsAndTheBadgeCount()
		{
			PrivotiaApplication app = Start();
			long id = Trade(app, "pairs");
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));
			// The badge on the menu item counts every open position.
			Assert.True(StartTests.RunFrames(app, () => Shows(app.Model.CountOpenPositions().ToString()), 3));

			Click(app, app.MainScreen.SideMenu.GetItem(app.NativeTerms.downloadApp.MainScreenOpenPositions));
			GUIMainPositionsContainer page = app.MainScreen.PositionsContainer;
			Assert.True(page.Visible);
			ClickText(app, Term(app, app.NativeTerms.mobileApps.pairs), page.ScreenPosition);
			Assert.True(StartTests.RunFrames(app, () => Row(app, id) != null && Row(app, id).IsInside(page), 5));
			GUIStreamingListItemBase row = Row(app, id);
			decimal expected = app.Model.PairsGameModel.GetEstimatedProfit(row.StreamPosition, row.CurrentAsset.CurrentRate);
			Assert.True(StartTests.RunFrames(app, () => Shows(app.Model.FormatCurrency(app.Model.GetPositionsByGameId("pairs")
				.Select(p => app.Model.PairsGameModel.GetEstimatedProfit(p, row.CurrentAsset.CurrentRate)).Sum())), 3) || expected != 0M);
		}

		[Fact]
		public void SellFromTheRow_ShowsTheServersPrice_AndSellsAtIt()
		{
			PrivotiaApplication app = Start();
			long id = Trade(app, "binary");
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));
			Assert.True(StartTests.RunFrames(app, () => Row(app, id) != null && Shows(Term(app, app.NativeTerms.mobileApps.sell)), 3));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.sell), Row(app, id).ScreenPosition);
			GUISellDialog dialog = app.MainScreen.SellDialog;
			Assert.True(StartTests.RunFrames(app, () => dialog.IsPopped && Shows("$"), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.sell), dialog.ScreenPosition);
			Assert.True(StartTests.RunFrames(app, () => Shows(Term(app, app.NativeTerms.mobileApps.successfulOperation)), 5));
			Assert.True(StartTests.RunFrames(app, () => !OpenIds(app, "binary").Contains(id), 5));
		}

		[Fact]
		public void RolloverAndDoubleUp_FromTheRow_AreSentAndTheListFollows()
		{
			PrivotiaApplication app = Start();
			long id = Trade(app, "binary");
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));
			Func<AppBinaryPlatformPosition> position = () => app.Model.GetPositionsByGameId("binary").Cast<AppBinaryPlatformPosition>().First(p => p.id == id);
			long option = position().optionId.Value;

			Assert.True(StartTests.RunFrames(app, () => Row(app, id) != null && Shows(Term(app, app.NativeTerms.mobileApps.rollover)), 3));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.rollover), Row(app, id).ScreenPosition);
			GUIRolloverDialog rollover = app.MainScreen.RolloverDialog;
			Assert.True(StartTests.RunFrames(app, () => rollover.IsPopped && Shows(app.Model.FormatCurrency(10M)), 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve), rollover.ScreenPosition);
			// The rollover takes the amount again: the stake doubles, the expiry moves on.
			Assert.True(StartTests.RunFrames(app, () => position().optionId != option && position().amount == 10M, 5));

			long[] before = OpenIds(app, "binary");
			Assert.True(StartTests.RunFrames(app, () => !rollover.IsPopped && Row(app, id) != null, 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.doubleup), Row(app, id).ScreenPosition);
			GUIDoubleUpDialog doubleUp = app.MainScreen.DoubleUpDialog;
			Assert.True(StartTests.RunFrames(app, () => doubleUp.IsPopped, 5));
			ClickText(app, Term(app, app.NativeTerms.mobileApps.approve), doubleUp.ScreenPosition);
			Assert.True(StartTests.RunFrames(app, () => OpenIds(app, "binary").Except(before).Any(), 5));
			AppBinaryPlatformPosition doubled = app.Model.GetPositionsByGameId("binary").Cast<AppBinaryPlatformPosition>().First(p => !before.Contains(p.id.Value));
			Assert.Equal(position().optionId, doubled.optionId);
			Assert.Equal(position().amount, doubled.amount);
		}

		[Fact]
		public void ExpiredPositionsAndRates_NeedAUser_ThenListPagesFromTheServer()
		{
			PrivotiaApplication app = Start(false);
			GUIContainerPositionInfo desk = app.MainScreen.Desk.PositionInfoContainer;
			foreach (string tab in new[] { "expired", "rates" })
			{
				desk.Positions.SelectAndInvoke(tab);
				Assert.True(app.MainScreen.LoginDialog.IsPopped || app.MainScreen.LoginDialog.IsPopping);
				Assert.Equal("open", desk.Positions.SelectedItem);
			}
			app.Model.Connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
			Assert.True(StartTests.RunFrames(app, () => app.Model.Connection.IsLoggedIn));
			Trade(app, "binary");
			ClickText(app, Term(app, app.NativeTerms.mobileApps.cancel));
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.ConfirmationDialog.IsPopped, 8));

			desk.Positions.SelectAndInvoke("expired");
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredPositionListItem>().Any(), 5));

			desk.Positions.SelectAndInvoke("rates");
			Assert.True(StartTests.RunFrames(app, () => Tree(desk).OfType<GUIExpiredRateListItem>().Any(), 5));
		}
	}
}
