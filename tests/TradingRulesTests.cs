using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The rules the trading jobs rest on: which options a game offers and when, which assets can
	/// be traded, the stake limits, the long-term early close and which positions are open. The
	/// platform and customer replies are filled through the program's own JSON parser; the
	/// connection is a recording double of IPlatformConnection that only holds that data and a
	/// settable clock.
	/// </summary>
	public class TradingRulesTests
	{
		// 2027-01-15 08:00:00 UTC
		private const long Now = 1799913600;

		private static string Option(long id, int assetId, string type, long start, long end, string extra = "")
		{
			return "{'id':" + id + ",'assetId':" + assetId + ",'optionType':'" + type + "','startDateTimestamp':" + start
				+ ",'endDateTimestamp':" + end + ",'endDate':" + end + ",'noPositionTime':5,'maxBuyOutTime':30"
				+ ",'profit':75,'loss':10,'minAmount':10,'maxAmount':500" + extra + "}";
		}

		/// <summary>
		/// EUR/USD (1) and Gold (2) trade now; Oil (3) is closed. Binary options on EUR/USD end in
		/// 10 and 5 minutes and in half a second; one long-term option on EUR/USD; a Gold option
		/// that has not started; an Oil option.
		/// </summary>
		private static string PlatformJson(string extraOptions = "")
		{
			return ("{'isValid':true,'data':{"
				+ "'assets':[{'id':1,'name':'EUR/USD','type':'Forex','tailDigits':5,'bmoEnabled':true},{'id':2,'name':'Gold','type':'Commodities'},{'id':3,'name':'Oil','type':'Commodities'}],"
				+ "'assetsTradingTimes':[{'assetId':1,'startDate':" + (Now - 3600) + ",'endDate':" + (Now + 36000) + "},"
				+ "{'assetId':2,'startDate':" + (Now - 3600) + ",'endDate':" + (Now + 36000) + "},"
				+ "{'assetId':3,'startDate':" + (Now - 7200) + ",'endDate':" + (Now - 3600) + "}],"
				+ "'binaryOptions':["
				+ Option(10, 1, "binary", Now - 600, Now + 600) + ","
				+ Option(11, 1, "binary", -1, Now + 300) + ","
				+ Option(12, 1, "longTerm", -1, Now + 86400) + ","
				+ Option(13, 2, "binary", Now + 600, Now + 1200) + ","
				+ Option(14, 3, "binary", -1, Now + 600) + ","
				+ Option(15, 1, "binary", -1, Now) + extraOptions
				+ "]}}").Replace('\'', '"');
		}

		private static FakeConnection Connection(string platformJson, double secondsAfterNow = 0.5)
		{
			FakeConnection connection = new FakeConnection();
			AppPlatformData platform = new AppPlatformData();
			PlatformJsonParser.Parse(platformJson, platform);
			connection.Platform = platform;
			connection.UtcNow = GameCommon.UnixTimeStampToDateTime(Now).AddSeconds(secondsAfterNow - 1);
			return connection;
		}

		private static T Game<T>(FakeConnection connection, Func<AppMainModel, T> create) where T : GameLogicBase
		{
			T game = create(new AppMainModel(null, connection.Proxy, null, null));
			game.SetConnection(connection.Proxy);
			connection.Games[game.GameName] = game;
			return game;
		}

		private static List<string> Ids(IEnumerable<AppPlatformOptionBase> options)
		{
			return options.Select(o => o.GetId()).ToList();
		}

		[Fact]
		public void OptionFilter_OffersOnlyTheGamesOpenOptions_SoonestFirst_AndOnlyAssetsWhoseMarketIsOpen()
		{
			FakeConnection connection = Connection(PlatformJson());
			AppBinaryGame binary = Game(connection, m => new AppBinaryGame(m));
			AppLongTermGame longTerm = Game(connection, m => new AppLongTermGame(m));

			// Option 15 ends within the last second, 12 belongs to long term.
			Assert.Equal(new[] { "11", "10" }, Ids(binary.OptionFilter.AssetAvailableOptions(1)));
			Assert.Equal(new[] { "12" }, Ids(longTerm.OptionFilter.AssetAvailableOptions(1)));
			Assert.All(binary.OptionFilter.AssetAvailableOptions(1), o => Assert.Equal("binary", o.GameId));

			// Gold's only option has not started and Oil's market is closed.
			Assert.Equal(new[] { "EUR/USD" }, binary.OptionFilter.TradableAssets().Select(a => a.name).ToArray());
			Assert.Empty(binary.OptionFilter.AssetAvailableOptions(2));
			Assert.Empty(binary.OptionFilter.AssetAvailableOptions(3));

			// By id every option of the game is found, ended or not; another game's is not.
			Assert.NotNull(binary.OptionFilter.OptionById("15"));
			Assert.Null(binary.OptionFilter.OptionById("12"));
			Assert.Null(connection.Proxy.GetOptionByOptionId("longTerm", "10"));
		}

		[Fact]
		public void OptionFilter_DropsTheSoonestOptionOneSecondBeforeItEnds_SoTheRefreshedListMovesOn()
		{
			FakeConnection connection = Connection(PlatformJson());
			AppBinaryGame binary = Game(connection, m => new AppBinaryGame(m));

			connection.UtcNow = GameCommon.UnixTimeStampToDateTime(Now + 300).AddSeconds(-1.5);
			Assert.Equal(new[] { "11", "10" }, Ids(binary.OptionFilter.AssetAvailableOptions(1)));

			connection.UtcNow = GameCommon.UnixTimeStampToDateTime(Now + 300).AddSeconds(-0.5);
			Assert.Equal(new[] { "10" }, Ids(binary.OptionFilter.AssetAvailableOptions(1)));

			// Once the last option of EUR/USD is gone, so is the asset; Gold's option has started.
			connection.UtcNow = GameCommon.UnixTimeStampToDateTime(Now + 600);
			Assert.Equal(new[] { "Gold" }, binary.OptionFilter.TradableAssets().Select(a => a.name).ToArray());
		}

		[Fact]
		public void MoneyPolicies_AcceptOnlyStakesInsideTheLimits_AndKeepTypedAmountsInside()
		{
			FakeConnection connection = Connection(PlatformJson());
			AppBinaryGame binary = Game(connection, m => new AppBinaryGame(m));

			Assert.False(binary.ValidatePrice(0M));
			Assert.False(binary.ValidatePrice(9.99M));
			Assert.True(binary.ValidatePrice(10M));
			Assert.True(binary.ValidatePrice(500M));
			Assert.False(binary.ValidatePrice(500.01M));
			// Before any amount is set the stake is the smallest allowed.
			Assert.Equal(10M, binary.MoneyPolicy.GetValue());
			Assert.Equal(500M, binary.MoneyPolicy.SetValue(1000M));

			AppPlatfrom60SecRule rule = new AppPlatfrom60SecRule();
			PlatformJsonParser.Parse("{\"id\":1,\"assetId\":1,\"minAmount\":5,\"maxAmount\":100,\"profit\":80}", rule);
			SixtySecMoneyPolicy policy = new SixtySecMoneyPolicy(null, rule, null, 0M);
			Assert.Equal(5M, policy.GetValue());
			Assert.Equal(100M, policy.SetValue(150M));
			Assert.False(policy.IsValid(4.99M));
			// A new rule's policy carries the amount over.
			Assert.Equal(40M, new SixtySecMoneyPolicy(null, rule, null, 40M).GetValue());
		}

		[Fact]
		public void LongTermEarlyClose_IsOfferedOnlyBetweenMaxBuyOutTimeAndNoPositionTimeBeforeExpiry()
		{
			long end = Now + 3600;
			string options = "," + Option(20, 1, "longTerm", -1, end)
				+ "," + Option(21, 1, "longTerm", -1, end, ",'bmoSuspended':true")
				+ "," + Option(22, 2, "longTerm", -1, end);
			FakeConnection connection = Connection(PlatformJson(options.Replace('\'', '"')));
			AppLongTermGame game = Game(connection, m => new AppLongTermGame(m));
			Func<long, AppBinaryPlatformPosition> position = optionId =>
			{
				AppBinaryPlatformPosition p = new AppBinaryPlatformPosition();
				PlatformJsonParser.Parse("{\"id\":1,\"optionId\":" + optionId + ",\"assetId\":1,\"dateTimestamp\":" + Now + ",\"rate\":1.1,\"amount\":50,\"position\":\"call\"}", p);
				return p;
			};
			Func<int, DateTime> minutesBeforeEnd = minutes => GameCommon.UnixTimeStampToDateTime(end).AddMinutes(-minutes);

			connection.UtcNow = minutesBeforeEnd(31);
			Assert.False(game.CanSell(position(20), 1.2M));
			connection.UtcNow = minutesBeforeEnd(20);
			Assert.True(game.CanSell(position(20), 1.2M));
			connection.UtcNow = minutesBeforeEnd(4);
			Assert.False(game.CanSell(position(20), 1.2M));

			connection.UtcNow = minutesBeforeEnd(20);
			// Suspended early close, an unknown option, and an asset without bmoEnabled (null is no
			// block, so asset 2 is allowed).
			Assert.False(game.CanSell(position(21), 1.2M));
			Assert.False(game.CanSell(position(99), 1.2M));
			Assert.True(game.CanSell(position(22), 1.2M));
			Assert.False(game.CanRollover(position(20), 1.2M));
		}

		[Fact]
		public void BinaryPositionFilter_ListsTheOpenPositionsOfKnownOptionsNewestFirst_WithJustTakenOnesOnce()
		{
			FakeConnection connection = Connection(PlatformJson());
			AppBinaryGame game = Game(connection, m => new AppBinaryGame(m));
			string Position(long id, long optionId, long taken)
			{
				return "{'id':" + id + ",'optionId':" + optionId + ",'assetId':1,'dateTimestamp':" + taken + ",'rate':1.1,'amount':50,'position':'call'}";
			}
			AppPlatformCustomerData customer = new AppPlatformCustomerData();
			PlatformJsonParser.Parse(("{'isValid':true,'data':{'customers':[{'id':5}],'binaryPositions':["
				+ Position(1, 10, Now - 100) + "," + Position(2, 11, Now - 50) + ","
				// Option 15 has ended: expired. Option 12 is long term: not this game's. 77: unknown.
				+ Position(3, 15, Now - 10) + "," + Position(4, 12, Now - 20) + "," + Position(5, 77, Now - 30) + ","
				+ "{'id':6,'assetId':1,'dateTimestamp':" + Now + "}"
				+ "]}}").Replace('\'', '"'), customer);
			connection.Customer = customer;
			connection.UtcNow = GameCommon.UnixTimeStampToDateTime(Now).AddSeconds(1);
			game.Update();

			Assert.Equal(new long?[] { 2, 1 }, game.PositionFilter.OpenPositions.Cast<AppBinaryPlatformPosition>().Select(p => p.id).ToArray());
			Assert.All(game.PositionFilter.OpenPositions, p => Assert.Equal("binary", p.GameId));
			Assert.True(game.PositionFilter.IsPositionExpired(game.PositionFilter.InternalPositions.Cast<AppBinaryPlatformPosition>().Single(p => p.id == 3)));

			// A taken position shows at once, and only once when the customer data lists it too.
			AppBinaryPlatformPosition taken = new AppBinaryPlatformPosition();
			PlatformJsonParser.Parse(Position(7, 10, Now).Replace('\'', '"'), taken);
			AppBinaryPlatformPosition again = new AppBinaryPlatformPosition();
			PlatformJsonParser.Parse(Position(2, 11, Now - 50).Replace('\'', '"'), again);
			game.PositionFilter.AddCachePosition(taken);
			game.PositionFilter.AddCachePosition(again);
			Assert.Equal(new long?[] { 7, 2, 1 }, game.PositionFilter.OpenPositions.Cast<AppBinaryPlatformPosition>().Select(p => p.id).ToArray());

			// Logging out clears them.
			connection.RaiseLoggedOut();
			connection.Customer = null;
			game.Update();
			Assert.Empty(game.PositionFilter.OpenPositions);
		}

		/// <summary>
		/// The confirmation of a taken long-term position: the cancel window is offered only when
		/// the customer may cancel and the server answered within PositionNoCancelTime; a reply
		/// without a position is an error.
		/// </summary>
		[Fact]
		public void CancelWindow_IsOfferedOnlyToCustomersAllowedToCancel_WhenTheAnswerCameQuickly()
		{
			PrivotiaApplication app = new UnityEngine.GameObject("trading-rules").AddComponent<PrivotiaApplication>();
			app.Awake();
			FakeConnection connection = Connection(PlatformJson());
			AppMainModel model = new AppMainModel(app, connection.Proxy, null, null);
			AppTakePositionConfirmation confirmation = new AppTakePositionConfirmation(model);
			model.AddGameLogics();
			GameLogicBase game = model.GetGameLogic("longTerm");
			game.SetConnection(connection.Proxy);
			connection.Games[game.GameName] = game;
			AppPlatformMobileTerms terms = model.NativeTerms;

			Func<bool, string, RecordingView> trade = (abusive, reply) =>
			{
				AppPlatformCustomerData customer = new AppPlatformCustomerData();
				PlatformJsonParser.Parse("{\"data\":{\"customers\":[{\"id\":5,\"abuseCancel\":{\"longTerm\":" + (abusive ? "true" : "false") + "}}]}}", customer);
				connection.Customer = customer;
				RecordingView view = new RecordingView();
				AppTakePositionData data = new AppTakePositionData("longTerm", game.OptionFilter.OptionById("12"),
					model.GetAssetById(1), 50M, GamePositionDirection.Call);
				// Without pre-confirmation the trade is sent at once.
				confirmation.StartTakePosition(data, view.View, view.Input, null);
				Assert.Equal(1, connection.TakenActions);
				connection.TakenActions = 0;
				if (reply == "late")
				{
					data.TakeTime = DateTime.UtcNow.AddSeconds(-(model.Config.PositionNoCancelTime + 1));
				}
				if (reply != "none")
				{
					AppBinaryPlatformPosition position = new AppBinaryPlatformPosition();
					PlatformJsonParser.Parse("{\"id\":9,\"optionId\":12,\"assetId\":1,\"dateTimestamp\":" + Now + ",\"rate\":1.1,\"amount\":50,\"position\":\"call\"}", position);
					data.Position = position;
				}
				confirmation.OnPositionResult(data);
				view.Data = data;
				return view;
			};

			RecordingView window = trade(false, "quick");
			Assert.Equal(new[] { "EnterDataMode", "EnterProcessingMode", "EnterCancelMode" }, window.Calls);
			Assert.Equal(model.Config.ConfirmationCountDownTime * 1000, window.Data.CancelTime);

			Assert.Equal("MessageAndClose " + terms.successfulOperation, trade(true, "quick").Calls.Last());
			Assert.Equal("MessageAndClose " + terms.successfulOperation, trade(false, "late").Calls.Last());
			RecordingView failed = trade(false, "none");
			Assert.Equal("MessageAndClose " + terms.errorNetworkError, failed.Calls.Last());
			Assert.DoesNotContain("EnterCancelMode", failed.Calls);
		}

		/// <summary>
		/// The confirmation dialog's view and input, recording the calls the model makes.
		/// </summary>
		public class RecordingView
		{
			public List<string> Calls = new List<string>();
			public AppTakePositionData Data;

			public RecordingView()
			{
				View = DispatchProxy.Create<ICancelConfirmationView, Recorder>();
				((Recorder)(object)View).Owner = this;
				Input = DispatchProxy.Create<ICancelConfirmationViewInput, Recorder>();
				((Recorder)(object)Input).Owner = this;
			}

			public ICancelConfirmationView View { get; private set; }

			public ICancelConfirmationViewInput Input { get; private set; }

			public class Recorder : DispatchProxy
			{
				public RecordingView Owner;

				protected override object Invoke(MethodInfo targetMethod, object[] args)
				{
					string name = targetMethod.Name;
					if (name.StartsWith("add_") || name.StartsWith("remove_") || name == "Open" || name == "Close")
					{
						return null;
					}
					Owner.Calls.Add(name == "MessageAndClose" ? name + " " + args[0] : name);
					return null;
				}
			}
		}

		/// <summary>
		/// IPlatformConnection holding given platform and customer data, a settable clock and the
		/// registered games; events can be subscribed and OnLoggedOut raised. Other members give
		/// their type's default.
		/// </summary>
		public class FakeConnection
		{
			public AppPlatformData Platform;
			public AppPlatformCustomerData Customer;
			public DateTime UtcNow;
			public Dictionary<string, GameLogicBase> Games = new Dictionary<string, GameLogicBase>();
			public int TakenActions;
			private List<EventHandler<EventArgs>> mLoggedOut = new List<EventHandler<EventArgs>>();

			public FakeConnection()
			{
				Proxy = DispatchProxy.Create<IPlatformConnection, Handler>();
				((Handler)(object)Proxy).Owner = this;
				Time = DispatchProxy.Create<IPlatformTime, Handler>();
				((Handler)(object)Time).Owner = this;
			}

			public IPlatformConnection Proxy { get; private set; }

			public IPlatformTime Time { get; private set; }

			public void RaiseLoggedOut()
			{
				foreach (EventHandler<EventArgs> handler in mLoggedOut.ToArray())
				{
					handler(Proxy, EventArgs.Empty);
				}
			}

			private object Call(string name, object[] args)
			{
				switch (name)
				{
					case "get_PlatformData": return Platform;
					case "get_CustomerData": return Customer;
					case "get_Time": return Time;
					case "get_UtcNow": return UtcNow;
					case "get_IsPlatformReady": return Platform != null;
					case "add_OnLoggedOut": mLoggedOut.Add((EventHandler<EventArgs>)args[0]); return null;
					case "GetAssetDataById":
						int id = (int)args[0];
						AppPlatformAssetData asset = Platform.data.assets.FirstOrDefault(a => a.id == id);
						return asset == null ? null : new AppPlatformAssetEntry(asset, Platform.data.assetsTradingTimes.Where(t => t.assetId == id).ToArray());
					case "GetOptionByOptionId":
						GameLogicBase game;
						return Games.TryGetValue((string)args[0], out game) ? game.OptionFilter.OptionById((string)args[1]) : null;
					case "TakeAction": TakenActions++; return null;
					case "FormatCurrency": return ((decimal)args[0]).ToString("0.00", CultureInfo.InvariantCulture);
				}
				return null;
			}

			public class Handler : DispatchProxy
			{
				public FakeConnection Owner;

				protected override object Invoke(MethodInfo targetMethod, object[] args)
				{
					object result = Owner.Call(targetMethod.Name, args);
					if (result == null && targetMethod.ReturnType.IsValueType && targetMethod.ReturnType != typeof(void))
					{
						return Activator.CreateInstance(targetMethod.ReturnType);
					}
					return result;
				}
			}
		}
	}
}

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The desk's asset list against the platform stand-in: categories from the assets' types,
	/// the name filter, "my assets", and the caption reason when a category lists nothing.
	/// </summary>
	[Collection("platform")]
	public class TradingDeskTests
	{
		public TradingDeskTests(PlatformServerFixture server)
		{
		}

		private static bool Run(PrivotiaApplication app, Func<bool> condition)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(15);
			while (!condition() && DateTime.UtcNow < end)
			{
				UnityEngine.EngineHost.AdvanceTime(1f / 30f);
				app.Update();
				UnityEngine.EngineHost.StepCoroutines();
				System.Threading.Thread.Sleep(15);
			}
			return condition();
		}

		private static PrivotiaApplication StartApp()
		{
			return AppDriver.StartApp("desk-test");
		}

		/// <summary>
		/// A binary Call through the game and the confirmation model: sent to the server, listed as
		/// open with the cancel window offered, and gone again once cancelled in the window.
		/// </summary>
		[Fact]
		public void BinaryTrade_IsTakenAndListedAsOpen_AndCanceledInsideTheWindow()
		{
			PrivotiaApplication app = StartApp();
			IPlatformConnection connection = app.Model.Connection;
			Assert.True(Run(app, () => connection.IsPlatformReady));
			connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
			Assert.True(Run(app, () => connection.IsLoggedIn));

			AppBinaryGame game = app.Model.BinaryGameModel;
			AppPlatformAssetData asset = game.OptionFilter.TradableAssets().First();
			AppPlatformOptionBase option = game.OptionFilter.AssetAvailableOptions(asset.id.Value).Last();
			AppTakePositionData data = new AppTakePositionData(game.GameName, option, asset, 10M, GamePositionDirection.Call);
			game.StartTakePositionLogic(data);
			if (app.Config.PreConfirmation(game.GameName))
			{
				app.Model.TakePositionModel.Confirm();
			}
			Assert.True(Run(app, () => data.Position != null || data.Errors != null));
			Assert.Null(data.Errors);
			long id = ((AppBinaryPlatformPosition)data.Position).id.Value;
			Func<bool> listed = () => app.Model.GetPositionsByGameId(game.GameName).Cast<AppBinaryPlatformPosition>().Any(p => p.id == id);
			Assert.True(listed());
			Assert.Equal(app.Config.ConfirmationCountDownTime * 1000, data.CancelTime);

			app.Model.TakePositionModel.OperationCancelled();
			Assert.True(Run(app, () => !listed()));
		}

		[Fact]
		public void AssetList_FiltersByCategoryNameAndFavourites_AndSaysWhenACategoryIsEmpty()
		{
			PrivotiaApplication app = StartApp();
			GUIAssetTypeContainer desk = app.MainScreen.Desk.AssetTypeContainer;
			GUIScrollList list = desk.Children.OfType<GUIScrollList>().First();
			Func<string[]> shown = () => list.Cast<GUIAssetListItem>().Where(i => !i.FilterData).Select(i => i.AssetData.name).ToArray();
			Assert.True(Run(app, () => list.Count > 0));
			// An asset without a type makes no category and stays under every one.
			typeof(AppPlatformAssetData).GetProperty("type").SetValue(list.Cast<GUIAssetListItem>().Single(i => i.AssetData.name == "Gold").AssetData, null);
			desk.RefreshAssets();
			GUIField text = desk.Combobox.InnerItem.Selected;
			Action<string> type = typed => { text.Text = string.Empty; text.Focus(); AccountJobsTests.Type(app, typed); };

			type(app.ResourceManager.InternalGetStringResource("commodities"));
			Assert.Equal(new[] { "Gold", "Oil" }, shown());
			type("USD");
			Assert.Equal(new[] { "EUR/USD", "GBP/USD", "USD/JPY" }, shown());

			int gold = list.Cast<GUIAssetListItem>().Single(i => i.AssetData.name == "Gold").AssetData.id.Value;
			app.Model.MainFavoriteAssetModel.SetFavorite(gold, true);
			try
			{
				type(app.ResourceManager.InternalGetStringResource(app.NativeTerms.downloadApp.MainScreenMyAssets));
				Assert.Equal(new[] { "Gold" }, shown());
				app.Model.MainFavoriteAssetModel.SetFavorite(gold, false);
				desk.Combobox.SelectAndInvoke(1);
				Assert.Empty(shown());
				Assert.Equal("CategoryEmpty", app.Model.AssetSelectionModel.CurrentSelection.NoTradingType);
			}
			finally
			{
				app.Model.MainFavoriteAssetModel.SetFavorite(gold, false);
			}
		}
	}
}
