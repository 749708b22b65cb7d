using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AssemblyCSharp;
using UnityEngine;
using Xunit;
using static AssemblyCSharp.Tests.AccountJobsTests;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The trading desk jobs driven by use against the platform stand-in: modes, the asset
	/// list, asset and expiry, the amount, live rates and charts, the bottom bar and traders' choice.
	/// </summary>
	[Collection("platform")]
	public class TradingDeskJobsTests
	{
		private readonly PlatformServerFixture mServer;

		public TradingDeskJobsTests(PlatformServerFixture server)
		{
			mServer = server;
		}

		private static GUISplitPlatformContainer Platform(PrivotiaApplication app)
		{
			return (GUISplitPlatformContainer)app.MainScreen.Desk.PlatfromContainer.Platform;
		}

		private static void ClickOn(PrivotiaApplication app, GUIComponent component)
		{
			ClickAt(app, component.ScreenPosition.center);
		}

		private static void Key(PrivotiaApplication app, KeyCode key)
		{
			Event e = Event.Create(EventType.KeyDown, Vector2.zero);
			e.keyCode = key;
			Send(app, e);
		}

		/// <summary>The desk as a guest sees it once the login popup is closed: an asset on the platform.</summary>
		private static PrivotiaApplication StartAsGuest()
		{
			PrivotiaApplication app = StartToLogin();
			Click(app, "Unity_Image_IconX_Blue");
			Assert.True(StartTests.RunFrames(app, () => !app.MainScreen.LoginDialog.IsPopped && Platform(app).GetAsset(0) != null && Platform(app).GetStreamingAsset(0) != null));
			return app;
		}

		/// <summary>Picks an entry of the desk's category combobox by its shown text.</summary>
		private static void PickCategory(PrivotiaApplication app, string text)
		{
			GUIAssetTypeContainer list = app.MainScreen.Desk.AssetTypeContainer;
			ClickAt(app, GUI.Draws.Last(d => d.TextureName == "Unity_Button_Dropdown" && list.ScreenPosition.Contains(d.Rect.center)).Rect.center);
			Click(app, text);
		}

		/// <summary>Picks the option in the platform's expiry list by its text there.</summary>
		private static void PickExpiry(PrivotiaApplication app, GUIContainerPlatformBinary platform, AppPlatformBinaryOption option)
		{
			ClickAt(app, GUI.Draws.Last(d => d.TextureName == "Unity_Button_Dropdown" && platform.TopView.ScreenPosition.Contains(d.Rect.center)).Rect.center);
			Click(app, app.Model.Time.FormatDateTime(option.endDate.Value, app.Config.GetOptionFormat(platform.PlatfromName)));
		}

		/// <summary>The platform's Call button is drawn.</summary>
		private static bool Trades()
		{
			return GUI.Draws.Any(d => d.TextureName == "Unity_Btn_Call_arrow_big" && d.Alpha > 0.5f);
		}

		private static GUIAssetListItem[] Shown(PrivotiaApplication app)
		{
			return app.MainScreen.Desk.AssetTypeContainer.Children.OfType<GUIScrollList>().First()
				.Cast<GUIAssetListItem>().Where(i => !i.FilterData).ToArray();
		}

		[Fact]
		public void Mode_FromTheTopMenu_SwitchesThePlatformTheCaptionAndThePositionsPanel()
		{
			PrivotiaApplication app = StartAsGuest();
			foreach (string mode in new[] { "longTerm", "pairs", "sixtySeconds", "binary" }.Where(m => !app.Config.IsDisabled(m)))
			{
				ClickOn(app, app.MainScreen.TopMenu.GetItem(mode));
				Assert.True(StartTests.RunFrames(app, () => Platform(app).PlatfromName == mode && Platform(app).GetAsset(0) != null, 5));
				GameLogicBase game = app.Model.GameSelectionModel.SelectedGames.Single();
				Assert.Equal(mode, game.GameName);
				Assert.Equal(mode, app.MainScreen.Desk.PositionInfoContainer.CurrentGame);
				Assert.True(Shows(Term(app, game.GetTerm(app.NativeTerms)).ToUpperInvariant()));
				// The list holds what the mode trades: every listed asset has an option of that game.
				Assert.All(Shown(app), i => Assert.NotEmpty(game.OptionFilter.AssetAvailableOptions(i.AssetData.id.Value)));
			}
			// The positions panel's chosen tab shows its selected image, the others their own.
			GUIMultiSelect tabs = app.MainScreen.Desk.PositionInfoContainer.Positions;
			Assert.Equal(app.Resources.SpriteSheetCommon.Unity_Position_Tab_Active.Name, ((GUIRichButton)tabs.GetItem("open")).Image.DrawableName);
			Assert.Equal(app.Resources.SpriteSheetCommon.Unity_Position_Tab.Name, ((GUIRichButton)tabs.GetItem("rates")).Image.DrawableName);
		}

		/// <summary>
		/// Ticking an asset puts it under "my assets"; a category without an asset shuts the platform
		/// and shows its caption, which goes again once an asset is traded.
		/// </summary>
		[Fact]
		public void AssetList_FavouriteTickFillsMyAssets_AndTheCaptionShowsOnlyWithoutAnAsset()
		{
			PrivotiaApplication app = StartAsGuest();
			AppPlatformDownloadTerms keys = app.NativeTerms.downloadApp;
			GUIAssetListItem gold = Shown(app).Single(i => i.AssetData.name == "Gold");
			int goldId = gold.AssetData.id.Value;
			Assert.False(Shows(Term(app, keys.NoTradingCaption)));
			try
			{
				ClickAt(app, GUI.Draws.Last(d => d.TextureName == "Unity_Open_account_check_empty" && gold.ScreenPosition.Contains(d.Rect.center)).Rect.center);
				Assert.True(app.Model.BinaryGameModel.FavoriteAssets.GetFavorite(goldId));
				Assert.True(Shows("Unity_Open_account_check_Full"));

				PickCategory(app, Term(app, keys.MainScreenMyAssets));
				Assert.Equal(new[] { "Gold" }, Shown(app).Select(i => i.AssetData.name));
				Assert.True(StartTests.RunFrames(app, () => Platform(app).GetAsset(0).name == "Gold", 3));

				ClickAt(app, GUI.Draws.Last(d => d.TextureName == "Unity_Open_account_check_Full").Rect.center);
				Assert.Empty(Shown(app));
				PickCategory(app, Term(app, keys.MainScreenMyAssets));
				Assert.Equal("CategoryEmpty", app.Model.AssetSelectionModel.CurrentSelection.NoTradingType);
				Assert.True(StartTests.RunFrames(app, () => !Trades(), 3));
				Assert.True(Shows(Term(app, keys.NoTradingCategoryCation)));

				PickCategory(app, Term(app, keys.tradeAllAssetsCategory));
				Assert.True(StartTests.RunFrames(app, Trades, 3));
				Assert.False(Shows(Term(app, keys.NoTradingCategoryCation)));
			}
			finally
			{
				app.Model.MainFavoriteAssetModel.SetFavorite(goldId, false);
			}
		}

		/// <summary>
		/// A click on an asset trades it with its soonest option; the expiry list offers that asset's
		/// options in the game's configured format; the 60-second expiries are the settings'.
		/// </summary>
		[Fact]
		public void AssetThenExpiry_AreChosenOnTheDesk_Including60SecondExpiries()
		{
			PrivotiaApplication app = StartAsGuest();
			ClickOn(app, app.MainScreen.TopMenu.GetItem("longTerm"));
			Assert.True(StartTests.RunFrames(app, () => Platform(app).PlatfromName == "longTerm" && Platform(app).GetAsset(0) != null, 5));
			GUIAssetListItem gold = Shown(app).Single(i => i.AssetData.name == "Gold");
			ClickOn(app, gold);
			GUIContainerPlatformBinary platform = (GUIContainerPlatformBinary)Platform(app);
			Assert.Equal("Gold", platform.GetAsset(0).name);
			AppPlatformBinaryOption[] options = app.Model.LongTermGameModel.OptionFilter.AssetAvailableOptions(gold.AssetData.id.Value).Cast<AppPlatformBinaryOption>().ToArray();
			Assert.Equal(options[0].id, platform.SelectedOption.id);

			// The expiry list shows each option in the server's format for the game.
			Assert.Equal("dd/MM HH:mm", app.Config.GetOptionFormat("longTerm"));
			PickExpiry(app, platform, options[1]);
			Assert.Equal(options[1].id, platform.SelectedOption.id);
			Assert.True(Shows(app.Model.Time.FormatDateTime(options[1].endDate.Value, app.Config.GetSelectedOptionFormat("longTerm"))));
			// A rebuilt list (as on login) selects the same asset again and keeps the chosen expiry.
			// (Options are matched by id: the platform data is reloaded, as new objects, at an option's end.)
			app.MainScreen.Desk.RefreshAssets();
			Assert.Equal(options[1].id, platform.SelectedOption.id);

			ClickOn(app, app.MainScreen.TopMenu.GetItem("sixtySeconds"));
			Assert.True(StartTests.RunFrames(app, () => Platform(app).PlatfromName == "sixtySeconds" && Platform(app).GetAsset(0) != null, 5));
			GUIMultiSelect expiries = Platform(app).TopView.Children.OfType<GUIExpiryMultiSelect>().Single().TimeMultiSelect;
			string[] settings = app.Model.Connection.Settings.sixtySecondsExpiryTime.Cast<LitJson.JsonData>().Select(j => (string)j).ToArray();
			Assert.All(settings, s => Assert.True(Shows(s)));
			Click(app, settings.Last());
			Assert.Equal(settings.Last(), expiries.SelectedItem);
		}

		/// <summary>
		/// A typed amount reaches the payout at once; leaving the field keeps it inside the option's
		/// limits from the platform data.
		/// </summary>
		[Fact]
		public void Amount_TypedIntoTheInvestmentField_DrivesThePayout_AndIsKeptInsideTheLimits()
		{
			PrivotiaApplication app = StartAsGuest();
			GUIContainerPlatformBinary platform = (GUIContainerPlatformBinary)Platform(app);
			AppPlatformBinaryOption option = (AppPlatformBinaryOption)app.Model.BinaryGameModel.OptionFilter.AssetAvailableOptions(platform.GetAsset(0).id.Value).Last();
			PickExpiry(app, platform, option);
			Assert.Equal(option.id, platform.SelectedOption.id);
			GUIDraw field = GUI.Draws.Last(d => d.TextureName == "Unity_Image_FieldBG" && platform.TopView.ScreenPosition.Contains(d.Rect.center));
			string shown = GUI.Draws.Last(d => d.Text != null && field.Rect.Contains(d.Rect.center)).Text;

			ClickAt(app, field.Rect.center);
			Erase(app, shown.Length);
			Type(app, "25");
			string payout = app.Model.FormatCurrency(25M * (100 + option.profit.Value) / 100) + " / " + app.Model.FormatCurrency(25M * option.loss.Value / 100);
			Assert.True(StartTests.RunFrames(app, () => Shows(payout), 2));

			Erase(app, 2);
			Type(app, (option.maxAmount.Value + 1).ToString(CultureInfo.InvariantCulture));
			Key(app, KeyCode.Return);
			payout = app.Model.FormatCurrency(option.maxAmount.Value * (100 + option.profit.Value) / 100) + " / " + app.Model.FormatCurrency(option.maxAmount.Value * option.loss.Value / 100);
			Assert.True(StartTests.RunFrames(app, () => Shows(payout), 2));
			Assert.True(Shows(option.maxAmount.Value.ToString("0.##", CultureInfo.InvariantCulture)));
		}

		/// <summary>
		/// The chart starts with the asset's history and follows the server's rates; long term marks
		/// the priced and unpriced rates, pairs shows the paired assets; the time-remaining timer
		/// appears only inside the option's no-position time.
		/// </summary>
		[Fact]
		public void Rates_ChartsFollowTheServer_WithHistory_AndTheTimerRunsOnlyBeforeTheOptionCloses()
		{
			PrivotiaApplication app = StartAsGuest();
			GUIContainerPlatformBinary platform = (GUIContainerPlatformBinary)Platform(app);
			GUIContainerGraph graph = ((GUIBinaryPlatformGraphView)platform.GraphView).Graph;
			Assert.Equal(platform.GetStreamingAsset(0).AssetId, graph.GraphView.Stream.AssetId);
			DateTime started = app.Model.Time.UtcNow;
			// History and a live point together: the chart is reloaded (empty for a moment) when the
			// platform data is at an option's end.
			GraphPoint last = null;
			Assert.True(StartTests.RunFrames(app, () => graph.GraphView.Points.Any(p => p.Time < started.AddMinutes(-1))
				&& (last = graph.GraphView.Points.Last()).Time > started, 5));
			AppPlatformAssetData asset = platform.GetAsset(0);
			long lastTime = GameCommon.DateTimeToUnixTimeStamp(last.Time);
			string digits = "F" + asset.tailDigits.GetValueOrDefault(5);
			Assert.Contains(mServer.Host.Platform.History(asset.id.Value, last.Time.AddSeconds(-3)),
				p => Math.Abs(p.Time - lastTime) <= 2 && p.Rate.ToString(digits) == last.Rate.ToString(digits));
			Assert.Equal(graph.GraphView.Stream.CurrentRate, graph.GraphView.Marks[0].Rate);

			// A live point that comes while the history loads waits for it, so points go out in time order.
			GameStreamingAsset stream = app.Model.GraphDataModel.RequestStreamingGraphData(new AppGraphDataRequest("binary", asset, null, null, null));
			List<DateTime> raised = new List<DateTime>();
			stream.AssetUpdated += (sender, e) => raised.Add(e.UpdateTime);
			stream.OnStart();
			stream.AddPoint(last.Rate, app.Model.Time.UtcNow.AddSeconds(1));
			stream.Update();
			Assert.Empty(raised);
			Assert.True(StartTests.RunFrames(app, () => raised.Count > 1, 5));
			Assert.Equal(raised.OrderBy(t => t), raised);
			stream.OnEnd();

			// The timer shows only inside the option's no-position time. The desk trades the soonest
			// option; if the clock is within 90 s of its no-position time (or past it), it could cross
			// a boundary between the reads, so the next expiry is picked. The options are matched by id:
			// the platform data is reloaded (new objects) when the soonest option ends.
			AppPlatformBinaryOption[] options = app.Model.BinaryGameModel.OptionFilter.AssetAvailableOptions(asset.id.Value).Cast<AppPlatformBinaryOption>().ToArray();
			Func<AppPlatformBinaryOption, TimeSpan> beforeNoPosition = o =>
				GameCommon.UnixTimeStampToDateTime(o.endDateTimestamp.Value) - TimeSpan.FromMinutes(o.noPositionTime.Value) - app.Model.Time.UtcNow;
			AppPlatformBinaryOption option = options.First(o => beforeNoPosition(o) > TimeSpan.FromSeconds(90));
			if (platform.SelectedOption.id != option.id)
			{
				PickExpiry(app, platform, option);
			}
			StartTests.RunFrames(app, () => false, 0.1);
			Assert.Equal(option.id, platform.SelectedOption.id);
			Assert.False(Shows(Term(app, app.NativeTerms.downloadApp.tradeTimeRemaining)));
			Assert.True(beforeNoPosition(option) > TimeSpan.FromSeconds(60));
			DateTime end = GameCommon.UnixTimeStampToDateTime(option.endDateTimestamp.Value);
			AppPlatformBinaryOption next = options[Array.IndexOf(options, option) + 1];
			string nextText = Term(app, app.NativeTerms.mobileApps.next);
			// Forced to 30 s before the end, the timer shows and Next moves on. The streamed server
			// time puts the clock back within a second: the next prompt is taken at once.
			bool timer = false;
			for (int tries = 0; tries < 3 && platform.SelectedOption.id == option.id; tries++)
			{
				((PlatformSynchronizedTime)app.Model.Time).SetQuery(end.AddSeconds(-30), DateTime.UtcNow, TimeSpan.Zero);
				if (StartTests.RunFrames(app, () => Shows(nextText), 0.05))
				{
					timer = Shows(Term(app, app.NativeTerms.downloadApp.tradeTimeRemaining));
					Click(app, nextText);
				}
			}
			Assert.True(timer);
			Assert.Equal(next.id, platform.SelectedOption.id);

			ClickOn(app, app.MainScreen.TopMenu.GetItem("longTerm"));
			Assert.True(StartTests.RunFrames(app, () => Platform(app).PlatfromName == "longTerm" && Platform(app).GetAsset(0) != null, 5));
			graph = ((GUIBinaryPlatformGraphView)Platform(app).GraphView).Graph;
			Assert.True(StartTests.RunFrames(app, () => graph.GraphView.Marks.Count == 2 && graph.GraphView.Marks.All(m => m.Rate.HasValue), 5));

			ClickOn(app, app.MainScreen.TopMenu.GetItem("pairs"));
			Assert.True(StartTests.RunFrames(app, () => Platform(app).PlatfromName == "pairs" && Platform(app).GetAsset(0) != null, 5));
			AppPlatformAssetData pair = Platform(app).GetAsset(0);
			Assert.True(Shows(app.Model.GetAssetById(pair.pairsCall.Value).name));
			Assert.True(Shows(app.Model.GetAssetById(pair.pairsPut.Value).name));
		}

		/// <summary>
		/// The bottom bar shows the streamed balance and the server's clock; a new trader sees the
		/// call share of the asset's open positions in the traders' choice.
		/// </summary>
		[Fact]
		public void BottomBar_ShowsBalanceAndServerClock_AndTradersChoiceShowsTheCallShare()
		{
			PrivotiaApplication app = SignIn("demo@example.com", "demo1234");
			Assert.True(StartTests.RunFrames(app, () => app.Model.Balance.HasValue && Shows(app.Model.FormatCurrency(app.Model.Balance.Value))));
			decimal before = app.Model.Balance.Value;
			DateTime server = DateTimeOffset.FromUnixTimeSeconds(PlatformServer.Platform.Now()).UtcDateTime;
			Assert.Contains(GUI.Draws, d => d.Text != null && Enumerable.Range(-2, 5).Any(s => server.AddSeconds(s).ToString("HH:mm:ss") == d.Text));

			AppBinaryGame game = app.Model.BinaryGameModel;
			AppPlatformAssetData ftse = game.OptionFilter.TradableAssets().Single(a => a.name == "FTSE 100");
			AppPlatformOptionBase option = game.OptionFilter.AssetAvailableOptions(ftse.id.Value).Last();
			foreach (AppTakePositionData data in new[] {
				new AppTakePositionData(game.GameName, option, ftse, 10M, GamePositionDirection.Call),
				new AppTakePositionData(game.GameName, option, ftse, 30M, GamePositionDirection.Put) })
			{
				game.StartTakePositionLogic(data);
				if (app.Config.PreConfirmation(game.GameName))
				{
					app.Model.TakePositionModel.Confirm();
				}
				Assert.True(StartTests.RunFrames(app, () => data.Position != null || data.Errors != null));
				Assert.Null(data.Errors);
			}
			Assert.True(StartTests.RunFrames(app, () => Shows(app.Model.FormatCurrency(before - 40M))));

			PrivotiaApplication other = StartAsGuest();
			ClickOn(other, Shown(other).Single(i => i.AssetData.name == "FTSE 100"));
			Assert.True(StartTests.RunFrames(other, () => Shows("25%") && Shows("75%"), 5));
		}
	}
}
