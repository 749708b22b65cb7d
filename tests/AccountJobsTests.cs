/*
 * Drives the app as a user would, against the platform server that the xUnit "platform" collection
 * shares, then checks the validators and startup decisions those jobs rest on. Every simulated
 * event goes through one OnGUI pass inside an EngineHost.BeginGUI/EndGUI bracket, and clicks aim
 * at the screen rectangles in GUI.Draws, so each lookup depends on the frames run before it.
 * StartTests.RunFrames advances frames until a condition holds, and Until turns a timeout into a
 * failed assertion that lists the text on screen. The server config, the API entry address, the
 * console writer and the saved language are shared state, so each change to them is undone in a
 * finally block.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using AssemblyCSharp;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The account jobs driven by use against the platform stand-in, then the rules they rest on.
	/// </summary>
	[Collection("platform")]
	public class AccountJobsTests
	{
		/// <summary>
		/// The password of every account NewCustomer opens; the change-password test types it back
		/// as the correct current password.
		/// </summary>
		private const string FreshPassword = "start12";

		private readonly PlatformServerFixture mServer;

		public AccountJobsTests(PlatformServerFixture server)
		{
			mServer = server;
		}

		#region driving

		/// <summary>
		/// The app sees an event only during this pass, and the draws it records are what Click and
		/// Shows look up afterwards.
		/// </summary>
		internal static void Send(PrivotiaApplication app, Event e)
		{
			EngineHost.BeginGUI(e);
			app.OnGUI();
			EngineHost.EndGUI();
		}

		/// <summary>
		/// A press and a release at one point make a click; a condition that is never true makes
		/// RunFrames just run 0.1 seconds of frames, so the click takes effect before the next
		/// lookup.
		/// </summary>
		internal static void ClickAt(PrivotiaApplication app, Vector2 point)
		{
			Send(app, Event.Create(EventType.MouseDown, point));
			Send(app, Event.Create(EventType.MouseUp, point));
			StartTests.RunFrames(app, () => false, 0.1);
		}

		/// <summary>Clicks the topmost draw of the last frame with this text or texture, as the player does.</summary>
		internal static void Click(PrivotiaApplication app, string text)
		{
			// Later draws are painted over earlier ones, so the last match is the one on top; a
			// draw matches only by exact text or exact texture name.
			GUIDraw draw = GUI.Draws.LastOrDefault(d => d.Text == text || d.TextureName == text);
			// On failure the message lists every text or texture name drawn, to show what was on
			// screen instead.
			Assert.True(draw != null, text + " not in: " + string.Join(" | ", GUI.Draws.Select(d => d.Text ?? d.TextureName)));
			ClickAt(app, draw.Rect.center);
		}

		/// <summary>
		/// Sends one KeyDown per character, with a key code taken from the lowercase value: 'D'
		/// gives 100, KeyCode.D, and '4' gives 52, KeyCode.Alpha4; a character such as '@' gets its
		/// own value as a code outside the named keys.
		/// </summary>
		internal static void Type(PrivotiaApplication app, string text)
		{
			foreach (char c in text)
			{
				Event e = Event.Create(EventType.KeyDown, Vector2.zero);
				e.character = c;
				e.keyCode = (KeyCode)char.ToLowerInvariant(c);
				Send(app, e);
			}
		}

		/// <summary>
		/// Each Backspace event carries no character, and each goes through its own GUI pass.
		/// </summary>
		internal static void Erase(PrivotiaApplication app, int count)
		{
			for (int i = 0; i < count; i++)
			{
				Event e = Event.Create(EventType.KeyDown, Vector2.zero);
				e.keyCode = KeyCode.Backspace;
				Send(app, e);
			}
		}

		/// <summary>
		/// Runs frames for up to the given seconds (15 by default) and fails with every drawn text
		/// if the condition never held.
		/// </summary>
		private static void Until(PrivotiaApplication app, Func<bool> condition, double seconds = 15)
		{
			Assert.True(StartTests.RunFrames(app, condition, seconds), string.Join(" | ", GUI.Draws.Where(d => d.Text != null).Select(d => d.Text)));
		}

		private static void CloseNotice(PrivotiaApplication app)
		{
			// Waits for the notice, lets half a second of frames pass before its OK is looked up
			// among the draws, clicks OK and waits until the notice is gone.
			Until(app, () => app.MainScreen.NotificationDialog.IsPopped);
			StartTests.RunFrames(app, () => false, 0.5);
			Click(app, "OK");
			Until(app, () => !app.MainScreen.NotificationDialog.IsPopped);
		}

		private static void ClickCaptchaField(PrivotiaApplication app)
		{
			// Of all drawn field backgrounds, the one lowest on screen (largest y) is taken as the
			// captcha code field.
			ClickAt(app, GUI.Draws.Where(d => d.TextureName != null && d.TextureName.StartsWith("Unity_Image_OpenAccount_Field")).OrderBy(d => d.Rect.y).Last().Rect.center);
		}

		internal static bool Shows(string text)
		{
			// True when any recorded draw has exactly this text or texture name; partial text does
			// not match.
			return GUI.Draws.Any(d => d.Text == text || d.TextureName == text);
		}

		internal static string Term(PrivotiaApplication app, string key)
		{
			// Resolves a term key to its text in the app's current language, so assertions follow
			// a language change.
			return app.ResourceManager.InternalGetStringResource(key);
		}

		/// <summary>The start as far as the login popup, which opens by itself when no update is needed.</summary>
		internal static PrivotiaApplication StartToLogin()
		{
			PrivotiaApplication app = StartTests.StartApp();
			// Requiring the label as well as the popup flag means the popup's controls are among
			// the draws before anything is clicked.
			Until(app, () => app.MainScreen.LoginDialog.IsPopped && Shows("Forgot password?"));
			return app;
		}

		internal static PrivotiaApplication SignIn(string email, string password)
		{
			PrivotiaApplication app = StartToLogin();
			// No click comes first: the e-mail goes to the field that has focus when the popup
			// opens.
			Type(app, email);
			Click(app, "Password");
			Type(app, password);
			Click(app, "Login");
			// Done once the session is signed in and the popup has closed.
			Until(app, () => app.Model.Connection.IsLoggedIn && !app.MainScreen.LoginDialog.IsPopped);
			return app;
		}

		/// <summary>Fetches a captcha image for the app's session as the captcha widget does; returns its code.</summary>
		private string NewCaptcha(PrivotiaApplication app)
		{
			using (HttpClient http = new HttpClient())
			{
				// Fetching the image makes the server issue a code for this session; Wait blocks
				// until it has, so CaptchaOf below can find the code.
				http.GetByteArrayAsync(app.Model.GetNewCaptcahUrl()).Wait();
			}
			return mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID);
		}

		/// <summary>A fresh customer opened and signed in through the user model (no form).</summary>
		private PrivotiaApplication NewCustomer()
		{
			PrivotiaApplication app = StartToLogin();
			string password = FreshPassword;
			// Ten hex digits of a new Guid make the e-mail unique per call, so an account from an
			// earlier run never collides; the first name, country code 49, area 30 and number
			// 1234567 are what the personal-details test expects to see.
			AppCreateAccountRequestData request = new AppCreateAccountRequestData("Ola", "Fresh", null, "acct" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com",
				password, password, NewCaptcha(app), "49", "30", "1234567", "3", "EUR", string.Empty, string.Empty, true, "en", null, null, null, null, null);
			// The callback is ignored; success shows as a signed-in session with a notice popped.
			app.Model.UserModel.CreateAccount(request, r => { });
			Until(app, () => app.Model.Connection.IsLoggedIn && app.MainScreen.NotificationDialog.IsPopped);
			CloseNotice(app);
			return app;
		}

		/// <summary>Starts with one label setting changed for this start only.</summary>
		private PrivotiaApplication With(string key, JsonNode value, JsonNode back, Func<PrivotiaApplication> start)
		{
			// Example: With("MinVersion", "9.0", "1.0.0", StartToUpdate) starts the app against a
			// server that demands 9.0, then puts 1.0.0 back.
			mServer.Host.Platform.SetConfig(key, value);
			try
			{
				return start();
			}
			finally
			{
				// Restored even when start throws, so later tests in the collection do not start
				// with the changed value; the app has already read it during start.
				mServer.Host.Platform.SetConfig(key, back);
			}
		}

		/// <summary>What the action prints, such as the player's open-url lines.</summary>
		internal static string Printed(Action action)
		{
			System.IO.StringWriter output = new System.IO.StringWriter();
			System.IO.TextWriter console = Console.Out;
			// Console.Out is process-wide, so the old writer is put back in finally even when the
			// action throws.
			Console.SetOut(output);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		private static PrivotiaApplication StartToUpdate()
		{
			PrivotiaApplication app = StartTests.StartApp();
			// Waits for the update popup, which the server's version settings open in place of the
			// login popup.
			Until(app, () => app.MainScreen.UpdateDialog.IsPopped);
			return app;
		}

		#endregion

		#region one test per job

		[Fact]
		public void SignIn_WrongPasswordShowsTheServerError_ThenSigningInFillsTheUserBoxAndEnablesThePages()
		{
			PrivotiaApplication app = StartToLogin();
			GameMainScreen screen = app.MainScreen;
			// Sign in stays disabled while a field is empty.
			Assert.Equal(0.3f, GUI.Draws.Last(d => d.Text == "Login").Alpha, 3);
			Type(app, "demo@example.com");
			Click(app, "Password");
			Type(app, "wrong99");
			Click(app, "Login");
			Until(app, () => Shows("The e-mail or password is incorrect."));
			Assert.False(app.Model.Connection.IsLoggedIn);

			// Seven backspaces remove exactly "wrong99" from the password field, which still has
			// focus after the failed attempt.
			Erase(app, 7);
			Type(app, "demo1234");
			Click(app, "Login");
			// The balance is waited for too, since the user box shows it.
			Until(app, () => app.Model.Connection.IsLoggedIn && !screen.LoginDialog.IsPopped && app.Model.Balance != null);
			// A few more frames, so the user box is drawn with the new data before it is checked.
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.True(Shows("Dana Demo"));
			Assert.True(Shows(Term(app, app.NativeTerms.mobileApps.accountNumber) + " 100001"));
			Assert.True(Shows(app.Model.Connection.FormatCurrency(app.Model.Balance.Value, null)));
			// Alpha 1 marks the My account item enabled; disabled items draw at 0.3.
			Assert.Equal(1f, screen.SideMenu.GetItem(app.NativeTerms.downloadApp.MainScreenIconMyAccount).Alpha, 3);
			// The demo customer is approved: no regulation notice.
			Assert.False(screen.RegulationDialog.IsPopped);
		}

		[Fact]
		public void SignOut_ExitReturnsToTradeAndDisablesTheUserPages_ADroppedSessionShowsItsNotice()
		{
			PrivotiaApplication app = SignIn("demo@example.com", "demo1234");
			GameMainScreen screen = app.MainScreen;
			Click(app, "My account");
			Assert.True(screen.MyAccountContainer.Visible);
			Click(app, "Exit");
			Until(app, () => !app.Model.Connection.IsLoggedIn && Shows("Guest"));
			// Signing out puts the side menu back on trade and hides the account page.
			Assert.Equal("trade", screen.SideMenu.SelectedItem);
			Assert.False(screen.MyAccountContainer.Visible);
			// Signed out, the Exit item is drawn dimmed at 0.3.
			Assert.Equal(0.3f, screen.SideMenu.GetItem("Exit").Alpha, 3);
			Assert.False(screen.NotificationDialog.IsPopped);

			// Signing in again: the popup's fields start clean and the balance feed comes back.
			Click(app, "Login");
			Until(app, () => screen.LoginDialog.IsPopped && Shows("Forgot password?"));
			// No field is drawn with its error background left over from the earlier session.
			Assert.False(Shows("Unity_Image_OpenAccount_Field_error"));
			Type(app, "demo@example.com");
			Click(app, "Password");
			Type(app, "demo1234");
			Click(app, "Login");
			Until(app, () => app.Model.Connection.IsLoggedIn && app.Model.Balance != null);

			// Dropping the session on the server and then asking for customer data makes the app
			// find the session gone straight away.
			mServer.Host.Platform.DropSessions(app.Model.Connection.SessionID);
			app.Model.Connection.RefreshCustomerData(EventArgs.Empty, null);
			Until(app, () => !app.Model.Connection.IsLoggedIn && app.MainScreen.NotificationDialog.IsPopped);
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.True(Shows(Term(app, app.NativeTerms.downloadApp.SessionLostError)));
			// The X icon marks the notice as an error.
			Assert.True(Shows("Unity_Image_X"));
		}

		[Fact]
		public void ForgotPassword_FieldErrorsFromTheServer_ThenTheNoticeWithANewCaptcha()
		{
			PrivotiaApplication app = StartToLogin();
			Click(app, "Forgot password?");
			// The form is ready once the server has issued a captcha code for this session.
			Until(app, () => mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID) != null);
			Click(app, "E-mail");
			Type(app, "nobody@example.com");
			ClickCaptchaField(app);
			// A one-digit code that cannot match, so both fields come back with errors in one
			// reply.
			Type(app, "1");
			Click(app, "Approve");
			Until(app, () => Shows("No account uses this e-mail address.") && Shows("The code does not match the image."));

			// A failed request leaves the code good: the right code with the unknown e-mail, then the
			// e-mail corrected with nothing else changed.
			ClickCaptchaField(app);
			// Removes the wrong digit before the real code is typed.
			Erase(app, 1);
			Type(app, mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID));
			Click(app, "Approve");
			// The button is back once the reply is in.
			Until(app, () => Shows("Approve"));
			Assert.True(Shows("No account uses this e-mail address.") && !Shows("The code does not match the image."));
			Click(app, "nobody@example.com");
			Erase(app, 18);
			Type(app, "demo@example.com");
			Click(app, "Approve");
			Until(app, () => Shows("A link to reset your password was sent to demo@example.com."));
			// The V icon marks the notice as a success.
			Assert.True(Shows("Unity_Image_V"));
		}

		[Fact]
		public void CreateAccount_TermsFirst_ServerFieldErrors_ThenTheNewCustomerIsSignedIn_AndRefusedWhileSignedIn()
		{
			PrivotiaApplication app = StartToLogin();
			Click(app, "New account");
			Until(app, () => mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID) != null);
			// With nothing filled in, the unticked terms are reported first, as a notice rather
			// than as a field error.
			Click(app, "Open account");
			Assert.True(app.MainScreen.NotificationDialog.IsPopped);
			Assert.True(Shows(Term(app, app.NativeTerms.downloadApp.AcceptTermsError)));
			CloseNotice(app);

			Click(app, "First name");
			Type(app, "Nora");
			Click(app, "Last name");
			Type(app, "Newman");
			Click(app, "E-mail");
			Type(app, "demo@example.com");
			// The three dropdown arrows in the birth-date band of the form (y between 250 and 320,
			// left of x 800), in drawing order: day, month, year.
			GUIDraw[] drops = GUI.Draws.Where(d => d.TextureName == "Unity_Button_Dropdown" && d.Rect.y > 250 && d.Rect.y < 320 && d.Rect.x < 800).ToArray();
			// One button width left of the arrow's centre lands on the dropdown's value box, which
			// opens its list.
			ClickAt(app, drops[0].Rect.center - new Vector2(drops[0].Rect.width, 0));
			Click(app, "5");
			ClickAt(app, drops[1].Rect.center - new Vector2(drops[1].Rect.width, 0));
			Click(app, "March");
			ClickAt(app, drops[2].Rect.center - new Vector2(drops[2].Rect.width, 0));
			// Scrolls 20 units over the open year list, 200 pixels below the arrow, before 1990 is
			// clicked.
			Event wheel = Event.Create(EventType.ScrollWheel, drops[2].Rect.center + new Vector2(0, 200));
			wheel.delta = new Vector2(0, 20);
			Send(app, wheel);
			StartTests.RunFrames(app, () => false, 0.1);
			Click(app, "1990");
			Click(app, "Password");
			Type(app, "secret12");
			Click(app, "Repeat password");
			Type(app, "secret12");
			GUIDraw country = GUI.Draws.Last(d => d.Text == "Country");
			// The selector is reached 10 pixels right of its label's end, level with the label.
			ClickAt(app, new Vector2(country.Rect.xMax + 10, country.Rect.center.y));
			Click(app, "Germany");
			GUIDraw currency = GUI.Draws.Last(d => d.Text == "Currency");
			ClickAt(app, new Vector2(currency.Rect.xMax + 10, currency.Rect.center.y));
			Click(app, "Euro");
			Click(app, "Area");
			Type(app, "30");
			Click(app, "Number");
			Type(app, "1234567");
			// The terms box is found by its unticked texture.
			Click(app, "Unity_Open_account_check_empty");
			ClickCaptchaField(app);
			Type(app, mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID));
			Click(app, "Open account");
			// The e-mail is already taken, so the form stays up and nothing is signed in.
			Until(app, () => Shows("An account with this e-mail address already exists."));
			Assert.False(app.Model.Connection.IsLoggedIn);

			string email = "nora" + Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.com";
			Click(app, "demo@example.com");
			Erase(app, 16);
			Type(app, email);
			string used = mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID);
			// The captcha address changes once a second.
			StartTests.RunFrames(app, () => false, 1.1);
			// Refresh asks for a new image; the wait below holds until the server's code has
			// changed.
			Click(app, "Unity_Image_Refresh");
			Until(app, () => mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID) != used);
			ClickCaptchaField(app);
			Type(app, mServer.Host.Platform.CaptchaOf(app.Model.Connection.SessionID));
			// Each submit unticks the terms (GUICreateAccountDialog.ClearErrors).
			Click(app, "Unity_Open_account_check_empty");
			Click(app, "Open account");
			Until(app, () => app.Model.Connection.IsLoggedIn && Shows("Nora Newman"));
			// The stored e-mail is the unique one, not the refused demo address.
			Assert.Equal(email, app.Model.CustomerSpecificData.email);

			// Signed in, a new account is refused without a request: the answer comes back at once.
			AppCreateAccountRequestData again = new AppCreateAccountRequestData("A", "B", null, "x@example.com", "secret12", "secret12", "1",
				"1", "2", "3", "1", "USD", string.Empty, string.Empty, true, "en", null, null, null, null, null);
			AppCreateAccountRequestData answered = null;
			app.Model.UserModel.CreateAccount(again, r => answered = r);
			// It is the same object, filled in and answered before CreateAccount returned.
			Assert.Same(again, answered);
			Assert.True(again.HasError);
			Assert.Equal(app.NativeTerms.downloadApp.AlreadyLoggedIn, again.Message);
		}

		[Fact]
		public void PersonalDetails_ShowTheCustomer_AWrongPhoneIsRefused_AValidOneIsSavedAndShown()
		{
			PrivotiaApplication app = NewCustomer();
			Click(app, "My account");
			// These are the values NewCustomer sent; the phone shows as country-area-number.
			Until(app, () => Shows("Ola") && Shows("Germany") && Shows("49-30-1234567"));

			Click(app, "Edit");
			Click(app, "49-30-1234567");
			// A letter makes the phone invalid: "49-30-1234567x".
			Type(app, "x");
			Click(app, "Update");
			Until(app, () => app.MainScreen.NotificationDialog.IsPopped && Shows("Please enter a valid phone number."));
			CloseNotice(app);

			// The field is found by its new text; swapping the x for 8 gives "49-30-12345678".
			Click(app, "49-30-1234567x");
			Erase(app, 1);
			Type(app, "8");
			Click(app, "Update");
			// Saved once the model holds the new phone and the form has left edit mode (no Update
			// button drawn).
			Until(app, () => app.Model.CustomerSpecificData.Phone == "49-30-12345678" && !Shows("Update"));
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.True(Shows("49-30-12345678"));
		}

		[Fact]
		public void ChangePassword_AWrongOldPasswordShowsOnItsField_ThenTheServersMessage()
		{
			PrivotiaApplication app = NewCustomer();
			Click(app, "My account");
			Click(app, "Change password");
			Assert.True(app.MainScreen.ChangePasswordDialog.IsPopped);
			// Approve stays dimmed at 0.3 while the fields are empty.
			Assert.Equal(0.3f, GUI.Draws.Last(d => d.Text == "Approve").Alpha, 3);
			Click(app, "Password");
			Type(app, "nottheold1");
			Click(app, "New password");
			Type(app, "changed34");
			Click(app, "Repeat new password");
			Type(app, "changed34");
			Click(app, "Approve");
			Until(app, () => Shows("The current password is incorrect."));

			// The current-password field shows one star per character, 10 for "nottheold1", and 10
			// backspaces clear it.
			Click(app, "**********");
			Erase(app, 10);
			Type(app, FreshPassword);
			Click(app, "Approve");
			Until(app, () => Shows("Your password was changed."));
		}

		[Fact]
		public void Regulation_APendingCustomerIsAskedToFinish_ContinueOpensTheUrl_NotNowCloses()
		{
			// This customer's regulation is pending, so the notice pops up after signing in.
			PrivotiaApplication app = SignIn("pending@example.com", "pending12");
			Until(app, () => app.MainScreen.RegulationDialog.IsPopped, 3);
			Assert.True(Shows(Term(app, app.NativeTerms.mobileApps.pleaseFinishRegulationProcess)));
			string continueText = Term(app, app.NativeTerms.downloadApp.regulationRegistrationStatusPendingPopupButtonContinue);
			// Continue makes the player print an open-url line for the configured address, which
			// Printed captures.
			Assert.Contains("open-url " + app.Config.redirectCompleteRegulationURL, Printed(() => Click(app, continueText)));
			Click(app, Term(app, app.NativeTerms.downloadApp.regulationRegistrationStatusPendingPopupButtonNotnow));
			Until(app, () => !app.MainScreen.RegulationDialog.IsPopped, 3);
			// Not now only closes the notice; the session stays signed in.
			Assert.True(app.Model.Connection.IsLoggedIn);
		}

		[Fact]
		public void Language_TheFlagListSetsSpanish_EveryLabelFollows_AndTheChoiceIsSaved()
		{
			// The saved language outlives the app, so it is read here and put back in finally.
			string saved = BuildInfo.GetLangInfo();
			try
			{
				PrivotiaApplication app = SignIn("demo@example.com", "demo1234");
				string trade = app.NativeTerms.downloadApp.MainScreenTrade;
				Assert.True(Shows(Term(app, trade)));
				// Clicking the current English flag opens the list, and the Spanish flag in it
				// switches the language.
				Click(app, GUI.Draws.Last(d => d.TextureName != null && d.TextureName.Contains("language_flags_en")).TextureName);
				Click(app, GUI.Draws.Last(d => d.TextureName != null && d.TextureName.Contains("language_flags_es")).TextureName);
				Until(app, () => app.Model.Connection.CurrentLanguage == "es" && Shows("Operar"));
				Assert.Equal("Operar", Term(app, trade));
				// A label with a value keeps the value; only the term before it changes.
				Assert.True(Shows(Term(app, app.NativeTerms.mobileApps.accountNumber) + " 100001"));
				// The choice is saved for the next start.
				Assert.Equal("es", BuildInfo.GetLangInfo());
			}
			finally
			{
				BuildInfo.SetLangInfo(saved);
			}
		}

		[Fact]
		public void UpdateAndRetry_BelowTheMinimumVersionOnlyUpdate_AFailedConnectionIsRetriedByReload()
		{
			// 9.0 is above the app's version, so the update is forced: no cancel button and no
			// login popup.
			PrivotiaApplication app = With("MinVersion", "9.0", "1.0.0", StartToUpdate);
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.True(Shows(Term(app, app.NativeTerms.downloadApp.ForceNewerVersion)));
			Assert.False(Shows(Term(app, app.NativeTerms.mobileApps.cancel)));
			Assert.False(app.MainScreen.LoginDialog.IsPopped);

			// Binding port 0 gets a free loopback port; stopping the listener leaves nothing
			// there, so the app's connection fails.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string entry = ServerSettings.PlatformApiEntry;
			// Points the app at the empty port for this start only; the finally block restores the
			// old address.
			ServerSettings.PlatformApiEntry = "http://127.0.0.1:" + port + "/api/init";
			try
			{
				app = StartTests.StartApp();
				Until(app, () => app.MainScreen.ConnectionRetry.IsPopped);
				// Update opens the address the server's config gave at an earlier start.
				Assert.Matches("open-url http://127\\.0\\.0\\.1:\\d+/download/latest", Printed(() => Click(app, PlayerPrefs.GetString("update", "Update"))));
				// A server started on that same port lets Reload succeed; it is disposed when the
				// block ends.
				using (PlatformServer.Program.Start(port))
				{
					Click(app, "Reload");
					Until(app, () => app.Model.Connection.IsInitilzied && app.MainScreen.LoginDialog.IsPopped);
				}
			}
			finally
			{
				ServerSettings.PlatformApiEntry = entry;
			}
		}

		[Fact]
		public void Notification_ShowsTheTermWithTheXIconOnlyForErrors_OkCloses()
		{
			PrivotiaApplication app = StartToLogin();
			string term = app.NativeTerms.downloadApp.AcceptTermsError;
			// An "ok" notice draws the V icon, and an "error" notice draws the X icon.
			app.Model.ShowNotification("ok", term);
			StartTests.RunFrames(app, () => false, 0.5);
			Assert.True(Shows(Term(app, term)) && Shows("Unity_Image_V") && !Shows("Unity_Image_X"));
			bool closed = false;
			app.MainScreen.NotificationDialog.OnClose += () => closed = true;
			Click(app, "OK");
			// OnClose has run by the time the click's frames are done.
			Assert.True(closed);
			Until(app, () => !app.MainScreen.NotificationDialog.IsPopped, 2);

			app.Model.ShowNotification("error", term);
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.True(Shows("Unity_Image_X") && !Shows("Unity_Image_V"));
		}

		#endregion

		#region rules

		[Fact]
		public void FieldValidators_LoginEmailOrCustomerId_NewPasswordLength_RepeatOnlyTheValidValue_CaptchaDigits_PhoneAllParts()
		{
			PrivotiaApplication app = StartTests.StartApp();
			AppPlatformMobileTerms terms = app.NativeTerms.mobileApps;
			// One error label serves all checks; check builds a new field and validator each time
			// and returns the error term, or null when the text is valid.
			GUILabel error = new GUILabel(app, string.Empty, string.Empty, null);
			Func<int, string, string> check = (type, text) =>
			{
				GUIField field = new GUIField(app, string.Empty, null);
				GUIFieldInputValidator validator = new GUIFieldInputValidator(app, field, error, type);
				field.Text = text;
				validator.Apply();
				return validator.IsValid() ? null : error.Term;
			};
			Assert.Equal(terms.missingFields, check(AppInputTypes.LoginInput, string.Empty));
			Assert.Null(check(AppInputTypes.LoginInput, "a@b.co"));
			Assert.Equal(terms.invalidEmail, check(AppInputTypes.LoginInput, "a.b@co"));
			// The login password has no length rule, while a new password needs 6 characters:
			// "abc12" (5) fails and "abc123" (6) passes.
			Assert.Null(check(AppInputTypes.PasswordInput, "x"));
			Assert.Equal(terms.invalidPassword, check(ValidationObject.Password, "abc12"));
			Assert.Null(check(ValidationObject.Password, "abc123"));
			// The captcha code must be digits only.
			Assert.Equal(terms.pleaseEnterCaptchaCode, check(ValidationObject.Captcha, "12a"));
			Assert.Null(check(AppInputTypes.FigureInput, "4711"));

			GUIField repeat = new GUIField(app, string.Empty, null);
			GUIFieldInputValidator repeated = new GUIFieldInputValidator(app, repeat, error, ValidationObject.RepeatPassword);
			// The repeat field is valid only when its text equals one of these values.
			repeated.SetValids(new INameString[] { new ValidationSingleName("secret12") });
			repeat.Text = "secret13";
			repeated.Apply();
			Assert.Equal(terms.repeatNewPassword, error.Term);
			repeat.Text = "secret12";
			repeated.Apply();
			Assert.True(repeated.IsValid());

			((AppConfig)app.Config).Apply(LitJson.JsonMapper.ToObject("{\"loginByCustomerId\":true}"));
			// With loginByCustomerId set, the login field takes a customer id and refuses an
			// e-mail.
			Assert.Null(check(AppInputTypes.LoginInput, "100001"));
			Assert.Equal(app.NativeTerms.downloadApp.invalidCustomerId, check(AppInputTypes.LoginInput, "demo@example.com"));

			// A phone number comes in three parts; with the area part empty, the whole number is
			// refused.
			GUIField[] parts = { new GUIField(app, string.Empty, null), new GUIField(app, string.Empty, null), new GUIField(app, string.Empty, null) };
			GUIPhoneInputValidator phone = new GUIPhoneInputValidator(app, parts[0], parts[1], parts[2], error, AppInputTypes.Phone);
			parts[0].Text = "49";
			parts[2].Text = "1234567";
			phone.Apply();
			Assert.False(phone.IsValid());
			parts[1].Text = "30";
			phone.Apply();
			Assert.True(phone.IsValid());
		}

		[Fact]
		public void BirthdayValidator_NeedsAWholeRealPastDate()
		{
			PrivotiaApplication app = StartTests.StartApp();
			GUIBirthdayField birthday = new GUIBirthdayField(app, string.Empty);
			GUIBirthdayInputValidator validator = new GUIBirthdayInputValidator(app, birthday.Day, birthday.Month, birthday.Year, birthday.Error, ValidationObject.DateOfBirth);
			// A date with nothing chosen is invalid.
			Assert.False(validator.IsValid());
			// Indexes count from 0: day 29 is the 30th, month 1 is February and year 26 is 26
			// years before this one, giving February 30, which does not exist.
			birthday.Day.SelectedIndex = 29;
			birthday.Month.SelectedIndex = 1;
			birthday.Year.SelectedIndex = 26;
			Assert.Null(birthday.GetBirthDay());
			Assert.False(validator.IsValid());
			// Month 2 is March, so the date becomes March 30, 26 years back, and is valid.
			birthday.Month.SelectedIndex = 2;
			Assert.Equal(new DateTime(DateTime.Now.Year - 26, 3, 30), birthday.GetBirthDay());
			Assert.True(validator.IsValid());
		}

		[Fact]
		public void RegulationDecision_WithoutAllowNonRegulatorTheNoticeIsModal_AndClosingItSignsOut()
		{
			// With AllowNonRegulator off for this start, the pending customer's notice draws no X
			// icon.
			PrivotiaApplication app = With("AllowNonRegulator", false, true, () => SignIn("pending@example.com", "pending12"));
			Until(app, () => app.MainScreen.RegulationDialog.IsPopped, 3);
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.False(Shows("Unity_Image_IconX_Blue"));
			// Closing the notice signs the customer out.
			Click(app, "Close");
			Until(app, () => !app.Model.Connection.IsLoggedIn && !app.MainScreen.RegulationDialog.IsPopped, 3);
		}

		[Fact]
		public void VersionDecision_AtOrBelowTheDialogVersionUpdateIsOffered_AndCanBeDeclined()
		{
			// An app version at or below DialogVersion 1.0.0 is offered an update that it may
			// cancel; afterwards the key is set back to null.
			PrivotiaApplication app = With("DialogVersion", "1.0.0", null, StartToUpdate);
			StartTests.RunFrames(app, () => false, 0.2);
			Assert.True(Shows(Term(app, app.NativeTerms.downloadApp.PromptNewerVersion)));
			Click(app, Term(app, app.NativeTerms.mobileApps.cancel));
			Until(app, () => !app.MainScreen.UpdateDialog.IsPopped, 3);
			// Declining the update still leaves the connection initialized.
			Assert.True(app.Model.Connection.IsInitilzied);
		}

		#endregion
	}
}
