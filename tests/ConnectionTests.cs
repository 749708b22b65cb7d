/*
 * Drives HttpEnabledConnection end to end against the server shared through the xUnit "platform"
 * collection. Each test builds a connection on a fresh application and calls Initialize, then runs
 * Update in a loop through Pump until its condition holds, because replies and events reach the
 * test only inside Update. Connect and LogIn wait the same way, so a test that uses them starts
 * with a ready platform and, after LogIn, a logged-in customer. The tests cover the action round
 * trip, login events, the streamer feeds, actions taken before the session or without a login, the
 * customer data reload, a dropped session and an unreachable init address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The platform connection against the platform stand-in: actions, session, streamer.
	/// </summary>
	[Collection("platform")]
	public class ConnectionTests
	{
		/// <summary>
		/// The server accepts these credentials; the bad-login test changes only the password to
		/// get a rejection.
		/// </summary>
		private const string DemoEmail = "demo@example.com";
		private const string DemoPassword = "demo1234";

		/// <summary>
		/// xUnit injects this from the collection fixture; only the dropped-session test uses it,
		/// to end sessions on the server side.
		/// </summary>
		private readonly PlatformServerFixture mServer;

		public ConnectionTests(PlatformServerFixture server)
		{
			mServer = server;
		}

		/// <summary>
		/// Each call makes a new GameObject and application, so no test shares application state
		/// with another.
		/// </summary>
		private static PrivotiaApplicationBase CreateApp()
		{
			// Awake builds the term keys that a failed action is completed with.
			PrivotiaApplication app = new GameObject("connection-test").AddComponent<PrivotiaApplication>();
			app.Awake();
			return app;
		}

		/// <summary>
		/// Runs frames (the model's Update) until the condition holds or the time is up.
		/// </summary>
		private static bool Pump(HttpEnabledConnection connection, Func<bool> condition, double seconds = 10)
		{
			// The deadline is wall-clock time, so a slow reply fails the test after the given
			// seconds rather than after a number of frames.
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (DateTime.UtcNow < end)
			{
				connection.Update();
				if (condition())
					return true;
				// Polls every 20 ms on the calling thread, so every callback dispatched by Update
				// runs on the test thread.
				Thread.Sleep(20);
			}
			// One last check after the deadline, so a result that arrived during the final sleep
			// still counts.
			return condition();
		}

		private static HttpEnabledConnection Connect()
		{
			HttpEnabledConnection connection = new HttpEnabledConnection(CreateApp());
			connection.Initialize();
			// Waits for both flags, since later steps use the session and the loaded PlatformData.
			Assert.True(Pump(connection, () => connection.IsInitilzied && connection.IsPlatformReady));
			return connection;
		}

		private static void LogIn(HttpEnabledConnection connection)
		{
			Dictionary<string, string> login = new Dictionary<string, string>();
			login.Add("email", DemoEmail);
			login.Add("password", DemoPassword);
			connection.Login(login);
			Assert.True(Pump(connection, () => connection.IsLoggedIn));
		}

		[Fact]
		public void ActionRoundTrip_SendsTheForm_ParsesTheReply_AndCallsBackOnlyInUpdate()
		{
			HttpEnabledConnection connection = Connect();
			// The request is built so the server refuses it; the asserts below expect errors for
			// both the email and the captcha field.
			AppForgotPasswordRequest request = new AppForgotPasswordRequest("nobody@example.com", "1", "http://127.0.0.1/reset");
			int callbacks = 0;
			int callbackThread = -1;
			connection.TakeAction(new ForgotPasswordAction(request, r => {
				callbacks++;
				callbackThread = Thread.CurrentThread.ManagedThreadId;
			}, connection));

			// The reply arrives on a worker; without Update nothing reaches the action.
			Thread.Sleep(1500);
			Assert.Equal(0, callbacks);

			Assert.True(Pump(connection, () => callbacks > 0));
			Assert.Equal(1, callbacks);
			// The callback ran on the thread that called Update in Pump.
			Assert.Equal(Thread.CurrentThread.ManagedThreadId, callbackThread);
			// The server checked both posted fields and answered with per-field errors.
			Assert.True(request.HasErrors);
			Assert.False(string.IsNullOrEmpty(request.Message));
			// Errors is LitJson data keyed by the posted field names.
			IDictionary<string, LitJson.JsonData> errors = request.Errors.AsDictionary();
			Assert.True(errors.ContainsKey("email"));
			Assert.True(errors.ContainsKey("captcha"));
		}

		[Fact]
		public void Login_BadCredentialsRaiseLoginError_GoodCredentialsLogIn()
		{
			HttpEnabledConnection connection = Connect();
			List<PlatformErrorEventArgs> errors = new List<PlatformErrorEventArgs>();
			int loggedIn = 0;
			connection.OnError += (sender, e) => errors.Add(e);
			connection.OnLoggedIn += (sender, e) => loggedIn++;

			Dictionary<string, string> login = new Dictionary<string, string>();
			login.Add("email", DemoEmail);
			login.Add("password", "wrong-password");
			connection.Login(login);
			// The wrong password raises OnError with ErrorModule "Login" and leaves the connection
			// logged out without OnLoggedIn.
			Assert.True(Pump(connection, () => errors.Count > 0));
			Assert.Equal("Login", errors[0].ErrorModule);
			Assert.False(string.IsNullOrEmpty(errors[0].Message));
			Assert.False(connection.IsLoggedIn);
			Assert.Equal(0, loggedIn);

			// The same dictionary is sent again on the same connection: a failed login does not
			// stop a retry.
			login["password"] = DemoPassword;
			connection.Login(login);
			Assert.True(Pump(connection, () => loggedIn > 0));
			Assert.True(connection.IsLoggedIn);
			Assert.Equal(DemoEmail, connection.CustomerData.GetSpeicificData().email);
			Assert.NotNull(connection.RegulationStatus);
			// Still one error: the successful login raised no further OnError.
			Assert.Single(errors);
		}

		[Fact]
		public void Streamer_BringsRateTimeAndBalance()
		{
			HttpEnabledConnection connection = Connect();
			LogIn(connection);
			GameStreamingAssetManager streamer = connection.StreamingAssets;
			// Takes the first asset in the loaded PlatformData; the test expects at least one to
			// exist after login.
			int assetId = connection.PlatformData.data.assets[0].id.Value;
			GameStreamingAsset asset = streamer.Create(assetId, "feed_asset_" + assetId, "test");
			int timeUpdates = 0;
			streamer.TimeUpdated += () => timeUpdates++;
			asset.OnStart();

			// Waits up to 15 s for all three: a rate for the asset, a balance, and at least one
			// time update.
			Assert.True(Pump(connection, () => asset.CurrentRate.HasValue && streamer.Balance.HasValue && timeUpdates > 0, 15));
			Assert.True(asset.CurrentRate.Value > 0);
			// UnixTimeStamp is read as seconds since the Unix epoch in UTC and must lie within 5 s
			// of the connection's clock.
			DateTime streamed = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(streamer.UnixTimeStamp);
			Assert.True(Math.Abs((streamed - connection.Time.UtcNow).TotalSeconds) < 5);
			asset.OnEnd();

			// Logging out switches the balance feed off.
			connection.Logout();
			// Balance is null right after Logout, with no Update in between.
			Assert.Null(streamer.Balance);

			// A malformed address is passed over as a failed one is: the next is tried 5 s later.
			GameStreamingAssetManager second = new GameStreamingAssetManager(CreateApp(), new[] { "http://[bad", connection.ApiBaseUrl + "/streamer" }, connection.Time);
			int secondTime = 0;
			second.TimeUpdated += () => secondTime++;
			second.Start();
			// The second manager is not driven by the connection, so the lambda steps the
			// coroutines and calls its Update on each pump; 15 s leaves room for the 5 s wait
			// before the next address.
			Assert.True(Pump(connection, () => { EngineHost.StepCoroutines(); second.Update(); return secondTime > 0; }, 15));
			second.End();
		}

		[Fact]
		public void TakeAction_WaitsForTheSession_AndFailsAtOnceWithoutLogin()
		{
			// No Initialize yet, so the action below is taken before any session exists.
			HttpEnabledConnection connection = new HttpEnabledConnection(CreateApp());
			AppForgotPasswordRequest forgot = new AppForgotPasswordRequest(DemoEmail, "1", null);
			bool forgotDone = false;
			// Taken before the session exists: it waits and goes out once the session is open.
			connection.TakeAction(new ForgotPasswordAction(forgot, r => forgotDone = true, connection));
			connection.Initialize();
			Assert.True(Pump(connection, () => forgotDone));
			// The captcha error in the reply shows the queued request reached the server once the
			// session opened.
			Assert.True(forgot.HasErrors);
			Assert.True(forgot.Errors.AsDictionary().ContainsKey("captcha"));
			Assert.True(Pump(connection, () => connection.IsPlatformReady));

			// A customer action while nobody is logged in is not sent; it fails in the next Update.
			ExpiredRatesEventArgs rates = null;
			// The action is never sent, so its arguments play no part here.
			connection.TakeAction(new GetExpiredRatesAction(0, 3, null, null, a => rates = a, connection));
			Assert.Null(rates);
			// One Update delivers the failure: Error is NotLoggedIn and Result stays null.
			connection.Update();
			Assert.NotNull(rates);
			Assert.Equal(HttpEnabledConnection.NotLoggedIn, rates.Error);
			Assert.Null(rates.Result);
		}

		[Fact]
		public void AccountChange_ReloadsCustomerDataBeforeTheCallback()
		{
			HttpEnabledConnection connection = Connect();
			LogIn(connection);
			AppPlatfromCustomerSpecificData before = connection.CustomerData.GetSpeicificData();
			// Picks whichever of two numbers differs from the current phone, so the update always
			// changes it, whatever a previous run left stored.
			string phone = before.Phone == "44-20-7946001" ? "44-20-7946002" : "44-20-7946001";
			int refreshes = 0;
			connection.OnPositionDataRefresh += (sender, e) => refreshes++;
			AppCustomerDetailsDataRequest request = new AppCustomerDetailsDataRequest(before.email, before.FirstName, before.LastName, before.Country, phone);
			string phoneSeen = null;
			// The callback reads CustomerData when it runs, so the phone it sees proves the data
			// were reloaded before the callback.
			connection.TakeAction(new UpdateCustomerDetailsAction(request, r => phoneSeen = connection.CustomerData.GetSpeicificData().Phone, connection));

			Assert.True(Pump(connection, () => phoneSeen != null));
			Assert.True(request.IsSucceful);
			Assert.Null(request.Errors);
			Assert.Equal(phone, phoneSeen);
			// Exactly one OnPositionDataRefresh is raised for the change.
			Assert.Equal(1, refreshes);
		}

		[Fact]
		public void DroppedSession_LogsOutWithSessionLost()
		{
			HttpEnabledConnection connection = Connect();
			LogIn(connection);
			List<EventArgs> loggedOut = new List<EventArgs>();
			connection.OnLoggedOut += (sender, e) => loggedOut.Add(e);
			// Ends the session on the server only; the connection learns of it from the reply to
			// the next action.
			mServer.Host.Platform.DropSessions(connection.SessionID);

			AppTransactionHistoryData history = new AppTransactionHistoryData(null, null, string.Empty);
			bool done = false;
			connection.TakeAction(new GetTransactionHistoryAction(history, r => done = true, connection));
			Assert.True(Pump(connection, () => done));

			// The action fails with the term of the logout notice, not the internal code.
			Assert.Equal(nameof(AppPlatformDownloadTerms.SessionLostError), history.Errors);
			Assert.False(connection.IsLoggedIn);
			// The logout event carries its reason as an EventArg<string>, here "sessionLost".
			EventArg<string> reason = Assert.IsType<EventArg<string>>(Assert.Single(loggedOut));
			Assert.Equal("sessionLost", reason.Data);
		}

		[Fact]
		public void Initialize_WithoutServer_RaisesConnectionFailed()
		{
			// Binding port 0 makes the OS pick a free port, which is released at once so nothing
			// listens on it.
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			probe.Start();
			int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			HttpEnabledConnection connection = new HttpEnabledConnection(CreateApp(), "http://127.0.0.1:" + port + "/api/init");
			int failed = 0;
			int initialized = 0;
			connection.ConnectionFailed += (sender, e) => failed++;
			connection.OnInitialized += (sender, e) => initialized++;

			connection.Initialize();

			Assert.True(Pump(connection, () => failed > 0));
			Assert.Equal(0, initialized);
			// After the failure neither OnInitialized fired nor the initialized flag is set.
			Assert.False(connection.IsInitilzied);
		}
	}
}
