using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AssemblyCSharp;
using LitJson;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The program's start against the platform stand-in, and the rules the start rests on: the
	/// configuration overlay and the main model's scheduled actions.
	/// </summary>
	[Collection("platform")]
	public class StartTests
	{
		private readonly PlatformServerFixture mServer;

		public StartTests(PlatformServerFixture server)
		{
			mServer = server;
		}

		/// <summary>
		/// What the player does: the scene object with the application, then Awake and Start.
		/// </summary>
		internal static PrivotiaApplication StartApp()
		{
			return AppDriver.StartApp("start-test");
		}

		/// <summary>
		/// Runs frames as the player does (Update, coroutines, a repaint) until the condition holds
		/// or the time is up.
		/// </summary>
		internal static bool RunFrames(PrivotiaApplication app, Func<bool> condition, double seconds = 15)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (DateTime.UtcNow < end)
			{
				EngineHost.AdvanceTime(1f / 30f);
				app.Update();
				EngineHost.StepCoroutines();
				Event repaint = new Event();
				repaint.type = EventType.Repaint;
				AppDriver.Send(app, repaint);
				if (condition())
				{
					return true;
				}
				Thread.Sleep(15);
			}
			return condition();
		}

		[Fact]
		public void Start_ShowsTheLoaderUntilReady_ThenBothMenusHoldTheConfiguredItems_AndTheTradePageIsSelected()
		{
			PrivotiaApplication app = StartApp();
			GameMainScreen screen = app.MainScreen;
			AppPlatformDownloadTerms keys = app.NativeTerms.downloadApp;

			// Before the connection and the terms are ready, the loader covers the screen.
			Assert.True(screen.LoadingAnimation.IsPopped);

			Assert.True(RunFrames(app, () => app.Model.Connection.IsInitilzied && !screen.LoadingAnimation.IsPopped));

			IAppConfig config = app.Config;
			foreach (string mode in new string[] { "binary", "longTerm", "pairs", "sixtySeconds" })
			{
				Assert.Equal(!config.IsDisabled(mode), screen.TopMenu.GetItem(mode) != null);
			}

			List<string> side = new List<string>();
			side.Add("trade");
			side.Add(keys.MainScreenOpenPositions);
			if (config.HasAssetIndex)
			{
				side.Add(keys.MainScreenIconAssetIndex);
			}
			if (config.ShowBankingHistory)
			{
				side.Add(keys.MainScreenIconBankingHistory);
			}
			side.Add(keys.MainScreenIconMyAccount);
			side.Add("Exit");
			foreach (string item in side)
			{
				Assert.NotNull(screen.SideMenu.GetItem(item));
			}
			Assert.Equal(config.HasAssetIndex, screen.SideMenu.GetItem(keys.MainScreenIconAssetIndex) != null);

			// The trade page is selected with the first mode; the desk shows, the other pages don't.
			Assert.Equal("trade", screen.SideMenu.SelectedItem);
			string firstMode = new string[] { "binary", "longTerm", "pairs", "sixtySeconds" }.First(x => !config.IsDisabled(x));
			Assert.Equal(firstMode, screen.TopMenu.SelectedItem);
			Assert.True(screen.Desk.Visible);
			Assert.False(screen.PositionsContainer.Visible);
			Assert.False(screen.MyAccountContainer.Visible);

			// Nobody is logged in: the pages that need a user are dimmed and disabled.
			Assert.Equal(0.3f, screen.SideMenu.GetItem(keys.MainScreenIconMyAccount).Alpha, 3);
			Assert.Equal(1f, screen.SideMenu.GetItem("trade").Alpha, 3);

			// The terms from the server are the term source now: a key shows its text.
			Assert.True(app.ResourceManager.HasTerm(keys.MainScreenTrade));
			Assert.NotEqual(keys.MainScreenTrade, app.ResourceManager.InternalGetStringResource(keys.MainScreenTrade));
		}

		[Fact]
		public void Config_ServerValuesReplaceTheDefaults_AbsentKeysKeepThem()
		{
			AppConfig config = new AppConfig();
			Assert.True(config.ShowBankingHistory);
			Assert.False(config.IsDisabled("pairs"));
			Assert.Equal(-1, config.ForcedCountryCode);

			config.Apply(JsonMapper.ToObject(
				"{\"ShowBankingHistory\":false,\"HasAssetIndex\":\"true\",\"ForcedCountryCode\":\"49\",\"MinVersion\":\"2.0\"," +
				"\"IsDisabled\":[\"pairs\"],\"GetOptionFormat\":{\"longTerm\":\"dd/MM HH:mm\"}," +
				"\"GetCurrentSkin\":{\"de\":\"blue\"},\"GetTermsUrl\":\"http://127.0.0.1/terms_{0}.html\",\"NoSuchMember\":1}"));

			Assert.False(config.ShowBankingHistory);
			Assert.True(config.HasAssetIndex);
			Assert.Equal(49, config.ForcedCountryCode);
			Assert.Equal("2.0", config.MinVersion);
			Assert.True(config.IsDisabled("pairs"));
			Assert.False(config.IsDisabled("binary"));
			Assert.Equal("dd/MM HH:mm", config.GetOptionFormat("longTerm"));
			// A game without its own format keeps the default, and its selected format follows it.
			Assert.Equal("HH:mm", config.GetSelectedOptionFormat("binary"));
			Assert.Equal("blue", config.GetCurrentSkin("de"));
			Assert.Equal("default", config.GetCurrentSkin("en"));
			Assert.Equal("http://127.0.0.1/terms_de.html", config.GetTermsUrl("de"));
			// Keys the server leaves out keep their defaults.
			Assert.Equal("{0}%", config.PercentFormat);
			Assert.True(config.HasDepositType("creditCard"));
		}

		[Fact]
		public void ScheduledAction_RunsFromUpdateOnceItsDelayHasPassed_AndOnlyOnce()
		{
			AppMainModel model = new AppMainModel(null, null, null, null);
			List<object> ran = new List<object>();
			object soon = new object();
			object late = new object();
			model.SchedualAction(100, s => ran.Add(s), soon);
			model.SchedualAction(600000, s => ran.Add(s), late);

			EngineHost.AdvanceTime(0.2f);
			model.Update();
			model.Update();

			Assert.Single(ran);
			Assert.Same(soon, ran[0]);
		}
	}
}
