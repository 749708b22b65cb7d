/*
 * Runs the banking screens frame by frame as a player would and checks the results. Start creates
 * the application through AppDriver, waits for the connection and can log in. Run is the frame
 * loop: it advances engine time, updates the app, steps coroutines, then sends a Layout event, one
 * queued input batch and a Repaint event through OnGUI. Click and Type only queue events in mInput
 * and then run frames, so input reaches the app in queue order over the following frames. Part
 * reaches private controls by reflection, and Notification and Balance read the recorded GUI.Draws
 * and labels to check outcomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using LitJson;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// The banking jobs run from their controls on the screen against the platform
	/// stand-in, then the rules they rest on.
	/// </summary>
	[Collection("platform")]
	public class BankingJobsTests
	{
		private readonly PlatformServerFixture mServer;
		/// <summary>
		/// Set by Start, and every helper reads it, so each test must call Start before anything
		/// else.
		/// </summary>
		private PrivotiaApplication mApp;
		/// <summary>
		/// Each entry is the event batch for one frame; Run takes at most one entry per frame and
		/// puts it between Layout and Repaint.
		/// </summary>
		private readonly Queue<List<Event>> mInput = new Queue<List<Event>>();

		/// <summary>
		/// xUnit passes in the shared object of the "platform" collection named on the class.
		/// </summary>
		public BankingJobsTests(PlatformServerFixture server)
		{
			mServer = server;
		}

		private GameMainScreen Screen { get { return mApp.MainScreen; } }

		private void Start(bool logIn)
		{
			// The language preference is written before StartApp, so the app's Awake and Start run
			// with it already set.
			PlayerPrefs.SetString("lang", "en");
			mApp = AppDriver.StartApp("banking-test");
			// Run returns false after 10 seconds, so a connection that never becomes ready fails
			// here instead of in a later step.
			Assert.True(Run(() => mApp.Model.Connection.IsInitilzied && mApp.Model.Connection.IsPlatformReady));
			if (logIn)
			{
				mApp.Model.Connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
				// Because of short-circuiting, Balance() is only read once login is done and the
				// dialog has closed, so later Balance() calls start from a filled label.
				Assert.True(Run(() => mApp.Model.Connection.IsLoggedIn && !Screen.LoginDialog.IsPopped && Balance() > 0));
			}
		}

		/// <summary>
		/// Runs frames as the player does, one queued input batch a frame, until the input is used
		/// up and the condition holds, or the time is up.
		/// </summary>
		private bool Run(Func<bool> condition, double seconds = 10)
		{
			// The deadline is wall-clock time, while engine time moves a fixed 1/30 s per loop
			// however long the loop takes.
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (DateTime.UtcNow < end)
			{
				// The order is time, Update, coroutines, then the GUI events, so a frame's GUI
				// already sees that frame's updates.
				EngineHost.AdvanceTime(1f / 30f);
				mApp.Update();
				EngineHost.StepCoroutines();
				// Example: Click queues MouseDown and MouseUp as two batches, so one frame sends
				// Layout, MouseDown, Repaint and the next sends Layout, MouseUp, Repaint.
				List<Event> events = new List<Event> { Event.Create(EventType.Layout, Vector2.zero) };
				if (mInput.Count > 0)
				{
					events.AddRange(mInput.Dequeue());
				}
				events.Add(Event.Create(EventType.Repaint, Vector2.zero));
				foreach (Event e in events)
				{
					AppDriver.Send(mApp, e);
				}
				// The condition is evaluated only after the queue is empty, so it cannot succeed
				// before all queued input has been delivered.
				if (mInput.Count == 0 && condition())
				{
					return true;
				}
				// With 10 ms of sleep per loop, the default 10 seconds allows about a thousand
				// frames at most.
				Thread.Sleep(10);
			}
			// Most callers wrap the result in Assert.True; Frames and the close wait in
			// Notification ignore it.
			return false;
		}

		private void Frames(int count = 3)
		{
			int n = 0;
			// n only grows when the condition is evaluated, that is, once the queue is empty.
			// After Click, frames 1 and 2 drain MouseDown and MouseUp, and frames 2 to 4 count to
			// 3, so four frames run in all.
			Run(() => ++n >= count);
		}

		private void Click(Vector2 point)
		{
			// Press and release go in separate batches, so they arrive in separate frames, as a
			// real click does.
			mInput.Enqueue(new List<Event> { Event.Create(EventType.MouseDown, point) });
			mInput.Enqueue(new List<Event> { Event.Create(EventType.MouseUp, point) });
			Frames();
		}

		private void Click(GUIComponent c)
		{
			Click(c.ScreenPosition.center);
		}

		/// <summary>
		/// Clicks the topmost drawing that shows the text, as the player's click "text" does.
		/// </summary>
		private void Click(string text)
		{
			// The text must match exactly, and the assertion names the missing text instead of
			// failing on a null reference.
			GUIDraw draw = GUI.Draws.LastOrDefault(d => d.Text == text);
			Assert.True(draw != null, "nothing shows " + text);
			Click(draw.Rect.center);
		}

		/// <summary>
		/// Gives the field the keyboard, as a click on it does, and types the text.
		/// </summary>
		private void Type(GUIField field, string text)
		{
			// The field is focused from code, then every character becomes one KeyDown event in a
			// single batch, so the whole text arrives in one frame.
			field.Focus();
			mInput.Enqueue(text.Select(c =>
			{
				Event e = Event.Create(EventType.KeyDown, Vector2.zero);
				e.character = c;
				// '\b' is sent as Backspace. Example: "\b4" on "5555555555554443" deletes the 3
				// and types 4, which gives the number ending 4444 used in Job4.
				e.keyCode = c == '\b' ? KeyCode.Backspace : KeyCode.None;
				return e;
			}).ToList());
			Frames();
		}

		private static T Part<T>(object owner, string field)
		{
			Type t = owner.GetType();
			// GetField with NonPublic and Instance does not return private fields declared on a
			// base class, so the search climbs through BaseType until it finds the field.
			while (t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance) == null)
			{
				t = t.BaseType;
			}
			return (T)t.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static bool Shows(string text)
		{
			return GUI.Draws.Any(d => d.Text != null && d.Text.Contains(text));
		}

		[Fact]
		public void Job1_DepositButton_SignsInFirst_ThenOpensTheFundsTab_OrTheConfiguredRedirect()
		{
			// The test starts logged out, and the sign-in dialog that shows at start is closed
			// first, so the deposit click itself has to reopen it.
			Start(false);
			GUIButton deposit = Part<GUIButton>(Screen.BottomContainer, "mDeposite");
			Screen.LoginDialog.PopBack();
			Assert.True(Run(() => !Screen.LoginDialog.IsPopped));
			Click(deposit);
			Assert.True(Run(() => Screen.LoginDialog.IsPopped), "a logged-out click opens the sign-in");

			mApp.Model.Connection.Login(new Dictionary<string, string> { { "email", "demo@example.com" }, { "password", "demo1234" } });
			Assert.True(Run(() => mApp.Model.Connection.IsLoggedIn && !Screen.LoginDialog.IsPopped));
			Click(deposit);
			// Page(1) is the funds page and Page(2) the withdrawal page of My Account.
			Assert.True(Screen.MyAccountContainer.Visible && Page(1).Visible && !Page(2).Visible);

			// The funds tab of My Account opens the same page.
			Screen.SideMenu.SelectAndInvoke("trade");
			Screen.SideMenu.SelectAndInvoke(mApp.NativeTerms.downloadApp.MainScreenIconMyAccount);
			Click(Screen.MyAccountContainer.MultiSelect.GetItem("personalDetails"));
			// Choosing personal details hides the funds page, so the funds click below is what
			// shows it again.
			Assert.False(Page(1).InheritedVisible);
			Click(Screen.MyAccountContainer.MultiSelect.GetItem("funds"));
			Assert.True(Page(1).InheritedVisible);

			// With a redirect configured, both open the address (with the customer id) instead.
			((AppConfig)mApp.Config).Apply(JsonMapper.ToObject("{\"UnsecureDepositeRedirect\":\"http://127.0.0.1/pay\",\"UnsecureDepositeRedirectIncludeCustomerId\":true}"));
			Screen.SideMenu.SelectAndInvoke("trade");
			Frames();
			string opened = AccountJobsTests.Printed(() =>
			{
				Click(deposit);
				Screen.SideMenu.SelectAndInvoke(mApp.NativeTerms.downloadApp.MainScreenIconMyAccount);
				Click(Screen.MyAccountContainer.MultiSelect.GetItem("personalDetails"));
				Click(Screen.MyAccountContainer.MultiSelect.GetItem("funds"));
			});
			// There must be exactly two opened addresses, one from the bottom-bar button and one
			// from the funds tab, each with customer id 100001 as a query parameter.
			Assert.Equal(2, opened.Split('\n').Count(l => l.Trim() == "open-url http://127.0.0.1/pay?customerId=100001"));
			// With the redirect set, the funds page stays hidden.
			Assert.False(Page(1).InheritedVisible);
		}

		[Fact]
		public void Job2_DepositWithASavedCard_FieldErrorsUnderTheFields_ThenTheBalanceFeedShowsTheDeposit()
		{
			Start(true);
			GUIFindCard form = OpenSavedCardForm();
			GUICombobox cards = Part<GUICombobox>(form, "mCreditInput");
			ChooseCard(cards, "Visa ****1111");
			// The amount "5" and CVV "12" are both rejected by the form; the card choice is valid,
			// so its error stays empty.
			Type(Part<GUIField>(form, "mAmountInput"), "5");
			Type(Part<GUIField>(form, "mCVVInput"), "12");
			Click(form.Deposite);
			Assert.True(Run(() => form.Deposite.Visible));
			Assert.NotEqual("", Part<GUILabel>(form, "mCVVError").Text);
			Assert.NotEqual("", Part<GUILabel>(form, "mAmountError").Text);
			Assert.Equal("", Part<GUILabel>(form, "mCreditError").Text);
			// Field errors show only under the fields, without a notification.
			Assert.False(Screen.NotificationDialog.IsPopped);

			decimal before = Balance();
			// Type appends to what is already there: amount "5" plus "0.5" gives "50.5", and CVV
			// "12" plus "3" gives "123", which is why 50.50 is expected.
			Type(Part<GUIField>(form, "mAmountInput"), "0.5");
			Type(Part<GUIField>(form, "mCVVInput"), "3");
			Click(form.Deposite);
			bool ok;
			Assert.Contains("50.50", Notification(out ok));
			Assert.True(ok);
			// BalanceBecomes waits up to 8 seconds for the balance label to show the new total.
			Assert.True(BalanceBecomes(before + 50.50m));
			// The form is cleared after a deposit.
			Assert.Equal("", Part<GUIField>(form, "mAmountInput").Text);
			Assert.Equal(-1, cards.SelectedIndex);
			Assert.Equal("", Part<GUILabel>(form, "mCVVError").Text);
		}

		/// <summary>
		/// Stores a card with a first deposit through the model, as the add-card form sends it.
		/// </summary>
		private void AddCardThroughTheModel(string number)
		{
			// The card runs to month 12 of the year after next, so it has not expired, and the
			// request carries a first deposit of 10.
			AppAddCreditCardRequestData request = new AppAddCreditCardRequestData(1, number, "123", 12, (DateTime.UtcNow.Year + 2).ToString(),
				10m, "1", "", "Dana", "Demo", "Main St 1", "Berlin", "10115", "4930123456");
			bool done = false;
			mApp.Model.MyAccountModel.AddCreditRequest(request, r => done = true);
			// The callback only sets done; success is then judged by HasError, and the request's
			// Message becomes the failure text.
			Assert.True(Run(() => done));
			Assert.False(request.HasError, request.Message);
		}

		[Fact]
		public void Job3_DeleteASavedCard_TheCardListLosesIt()
		{
			Start(true);
			// The saved card's name is the card type and the last four digits, which is why it
			// appears as "Visa ****1881".
			AddCardThroughTheModel("4012888888881881");
			GUIFindCard form = OpenSavedCardForm();
			GUICombobox cards = Part<GUICombobox>(form, "mCreditInput");
			ChooseCard(cards, "Visa ****1881");
			Click(form.Remove.Button);
			bool ok;
			Assert.Contains("Visa ****1881", Notification(out ok));
			Assert.True(ok);
			Assert.True(form.Remove.Visible);
			// The card is gone both from the connection's FundItems and from the combobox, while
			// the "Visa ****1111" card stays.
			Assert.DoesNotContain(mApp.Model.Connection.FundItems, f => f.Name == "Visa ****1881");
			Assert.DoesNotContain(cards.Items, i => ((INameString)i.Tag).GetName() == "Visa ****1881");
			Assert.Contains(cards.Items, i => ((INameString)i.Tag).GetName() == "Visa ****1111");
		}

		[Fact]
		public void Job4_AddANewCardWithAFirstDeposit_ServerFieldErrorsFirst_ThenTheCardIsSaved()
		{
			Start(true);
			GUIFindCard find = OpenSavedCardForm();
			Click(find.Add.Button);
			GUIAddNewCard add = Part<GUIAddNewCard>(Page(1), "mAddCard");
			Assert.True(add.InheritedVisible);
			ChooseCard(Part<GUIFormInputErrorCombo>(add, "mCardType").DataInput, "MasterCard");
			GUICreditCardInput card = Part<GUICreditCardInput>(add, "mCardNumber");
			Type(card.CardNumberInput, "5555555555554443");
			Type(card.CVVInput, "123");
			GUICardExpirationInput expiry = Part<GUICardExpirationInput>(add, "mExpiration");
			// The month is chosen by its localized term for December and the year is next year, so
			// the expiry itself is valid.
			expiry.Month.SelectText(mApp.ResourceManager.InternalGetStringResource(mApp.NativeTerms.downloadApp.DepositNewCardExpirationDecember), true);
			expiry.Year.SelectText((DateTime.Now.Year + 1).ToString(), true);
			GUIFormInputErrorField first = Part<GUIFormInputErrorField>(add, "mFirstName");
			GUIFormInputErrorField last = Part<GUIFormInputErrorField>(add, "mLastName");
			// The first name contains a digit, and the amount "5" is too small; the server's reply
			// marks both below.
			Type(first.DataInput, "Dana1");
			Type(last.DataInput, "Demo");
			Part<GUIFormInputErrorCombo>(add, "mCountry").DataInput.SelectText("Germany", true);
			Type(Part<GUIFormInputErrorField>(add, "mCity").DataInput, "Berlin");
			Type(Part<GUIFormInputErrorField>(add, "mAddress").DataInput, "Main St 1");
			Type(Part<GUIFormInputErrorField>(add, "mZipCode").DataInput, "10115");
			Type(Part<GUIFormInputErrorField>(add, "mPhone").DataInput, "4930123456");
			GUIFormInputErrorField amount = Part<GUIFormInputErrorField>(add, "mAmount");
			Type(amount.DataInput, "5");
			// Two fields share a row across the form; the approve button is inside the panel.
			Assert.True(first.ScreenPosition.width * 2.2f > add.ScreenPosition.width * 0.8f);
			Assert.True(add.ScreenPosition.Contains(add.Deposite.Payment.ScreenPosition.center));
			// The live card check already marks the number that fails its check digit.
			Assert.True(card.Error.Parent == card && card.Error.Text != "");
			// The live card-number error does not disable the approve button, so the form can
			// still be sent.
			Assert.True(add.Deposite.Payment.Enabled);

			decimal before = Balance();
			GUIScrollList list = Part<GUIScrollList>(Page(1), "mList");
			ScrollTo(list, add.Deposite.Payment);
			// Scrolled down, the captions above are cut to the list, as its textures are.
			Assert.DoesNotContain(GUI.Draws, d => d.Text == "Credit card number" && d.Rect.yMin < list.ScreenPosition.yMin - 0.5f);
			Click(add.Deposite.Payment);
			// The form clears mAddRequest once the reply has been handled, so waiting for null
			// waits for the reply.
			Assert.True(Run(() => Part<AppAddCreditCardRequestData>(add, "mAddRequest") == null));
			Assert.True(first.IsError && first.Error.Text != "");
			Assert.True(last.IsError && last.Error.Text == "", "the row partner is marked without a text");
			Assert.True(amount.IsError && amount.Error.Text != "");
			Assert.True(card.Error.Parent == card && card.Error.Text != "");

			// These edits fix each rejected field: the number becomes ...4444, "Dana1" loses its
			// digit, and the amount "5" becomes "50".
			Type(card.CardNumberInput, "\b4");
			Type(first.DataInput, "\b");
			Type(amount.DataInput, "0");
			Click(add.Deposite.Payment);
			bool ok;
			Assert.Contains("50.00", Notification(out ok));
			Assert.True(ok);
			// The new card joins the saved list under its type and last four digits.
			Assert.Contains(mApp.Model.Connection.FundItems, f => f.Name == "MasterCard ****4444");
			Assert.True(BalanceBecomes(before + 50m));
			// The cleared form shows no error marks.
			Assert.Equal("", card.CardNumberInput.Text);
			Assert.False(first.IsError || first.DataInput.HasError || amount.DataInput.HasError);
			Assert.Null(card.Error.Parent);
		}

		[Fact]
		public void Job5_WithdrawalRequest_TooMuchShowsTheAmountError_ThenTheRequestIsBooked()
		{
			Start(true);
			Click(Part<GUIButton>(Screen.BottomContainer, "mDeposite"));
			Click(Screen.MyAccountContainer.MultiSelect.GetItem("withdrawal"));
			GUIComponent page = Page(2);
			Assert.True(page.InheritedVisible);
			// The amount field is the inner field of the aligned wrapper.
			GUIField amount = Part<GUIAlignedField>(page, "mAmount").InnerComponent;
			GUIButton apply = Part<GUIButton>(page, "mWithdrawl");
			decimal before = Balance();
			// One more than the balance is written with the invariant culture, so the decimal
			// separator is a point.
			Type(amount, (before + 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Click(apply);
			bool ok;
			string text = Notification(out ok);
			Assert.False(ok);
			Assert.True(text.Contains("balance is too low"), text);
			Assert.True(apply.Visible);

			// The text is cleared from code because Type only appends.
			amount.Text = "";
			Type(amount, "20.5");
			Click(apply);
			Assert.Contains("20.50", Notification(out ok));
			Assert.True(ok);
			Assert.True(BalanceBecomes(before - 20.5m));

			// With the funds tab hidden by the settings, the withdrawal tab still opens its page.
			((AppConfig)mApp.Config).Apply(JsonMapper.ToObject("{\"HideDepositOption\":true}"));
			Screen.SideMenu.SelectAndInvoke("trade");
			Screen.SideMenu.SelectAndInvoke(mApp.NativeTerms.downloadApp.MainScreenIconMyAccount);
			// With HideDepositOption set, GetItem returns null for the funds tab.
			Assert.Null(Screen.MyAccountContainer.MultiSelect.GetItem("funds"));
			Click(Screen.MyAccountContainer.MultiSelect.GetItem("withdrawal"));
			Assert.True(page.InheritedVisible && !Page(1).InheritedVisible);
		}

		[Fact]
		public void Job6_BankingHistory_ListsByType_AndARowOpensItsReceipt()
		{
			Start(true);
			// The withdrawal is booked through the model with the config's payment method, so the
			// history contains a 21.00 withdrawal.
			AppWithdrawalRequestData withdrawal = new AppWithdrawalRequestData(21m, mApp.Config.WithdrawlPaymentMethod);
			mApp.Model.MyAccountModel.WithdrawlRequest(withdrawal, r => { });
			Assert.True(Run(() => withdrawal.Message != null) && !withdrawal.HasError);

			Click(Screen.SideMenu.GetItem(mApp.NativeTerms.downloadApp.MainScreenIconBankingHistory));
			GUIBankingHisotryMainScreen page = Screen.BankingHistory;
			GUIScrollList list = Part<GUIScrollList>(page, "mList");
			// mRequest going back to null marks the end of the history load; list.Count > 0 makes
			// sure rows have arrived.
			Assert.True(Run(() => Part<AppTransactionHistoryData>(page, "mRequest") == null && list.Count > 0));
			List<AppTransactionHistoryData> all = list.OfType<GUIBankingHistoryListItem>().Select(r => r.BankingHistoryItem).ToList();
			Assert.Contains(all, t => t.type == "withdrawal" && t.amount == 21m);

			GUICombobox type = Part<GUIBankingHistorySelection>(page, "mSelection").Transaction;
			type.SelectText(mApp.ResourceManager.InternalGetStringResource(mApp.NativeTerms.downloadApp.BankingHistoryDeposit), true);
			Assert.True(Run(() => Part<AppTransactionHistoryData>(page, "mRequest") == null));
			// This check also passes on an empty list; the withdrawal filter below requires at
			// least one row.
			Assert.DoesNotContain(list.OfType<GUIBankingHistoryListItem>(), r => r.BankingHistoryItem.type != "deposit");
			type.SelectText(mApp.ResourceManager.InternalGetStringResource(mApp.NativeTerms.downloadApp.BankingHistoryWithdrawal), true);
			Assert.True(Run(() => Part<AppTransactionHistoryData>(page, "mRequest") == null && list.Count > 0));
			Assert.True(list.OfType<GUIBankingHistoryListItem>().All(r => r.BankingHistoryItem.type == "withdrawal"));

			// A row's receipt is the item that follows it in the list; if the layout differs, the
			// casts fail the test.
			GUIBankingHistoryListItem row = (GUIBankingHistoryListItem)list.GetItem(0);
			GUIBankingHistoryCollapseItem receipt = (GUIBankingHistoryCollapseItem)list.GetItem(1);
			// The row's status is the term of the server's status key.
			Frames();
			Assert.Contains(GUI.Draws, d => d.Text == "Pending" && row.ScreenPosition.Contains(d.Rect.center));
			Click(row);
			GUIAlignedLabel[] labels = Part<GUIAlignedLabel[]>(receipt, "mLabels");
			Assert.True(Run(() => labels.Any(l => l.Visible)));
			Frames();
			Assert.Contains(labels, l => l.Visible && l.InnerComponent.Text == row.BankingHistoryItem.transactionId.ToString());
			Assert.True(labels.Where(l => l.Visible).All(l => receipt.ScreenPosition.Contains(l.ScreenPosition.center)), "the receipt's labels are inside it");
			// While a receipt loads, its loading animation shows.
			receipt.EnterLoadingMode(true);
			Assert.True(Part<GUILoadingAnimation>(receipt, "mLoadingAnim").Visible);
		}

		[Fact]
		public void CardAndExpiryValidators_JudgeTheInputAsItChanges()
		{
			// The forms exist before login, so the validators can be checked without signing in.
			Start(false);
			GUIAddNewCard add = Part<GUIAddNewCard>(Page(1), "mAddCard");
			GUICreditCardInput card = Part<GUICreditCardInput>(add, "mCardNumber");
			// The check digit decides; spaces and dashes are ignored; the CVV takes 3 or 4 digits.
			// Text set from code is judged when the validator runs, as typing runs it.
			Action<GUIField, string> enter = (field, text) => { field.Text = text; card.InputValidator.Apply(); };
			// "4111 1111-1111 1112" fails the check digit. The valid number on the next line is
			// set without Apply, so the CVV entry after it is judged together with a valid number.
			enter(card.CardNumberInput, "4111 1111-1111 1112");
			Assert.True(card.Error.Parent == card && card.CardNumberInput.HasError);
			card.CardNumberInput.Text = "4111 1111-1111 1111";
			enter(card.CVVInput, "12");
			Assert.True(card.Error.Parent == card && !card.CardNumberInput.HasError && card.CVVInput.HasError);
			enter(card.CVVInput, "1234");
			Assert.True(card.InputValidator.IsValid() && card.Error.Parent == null);
			// IsValid judges the current text without Apply, so "12345" with 5 digits is rejected.
			card.CVVInput.Text = "12345";
			Assert.False(card.InputValidator.IsValid());

			// A card runs until the end of its month: this month passes, the month before does not.
			GUICardExpirationInput expiry = Part<GUICardExpirationInput>(add, "mExpiration");
			// With no month or year chosen, the expiry is invalid.
			Assert.False(expiry.InputValidator.IsValid());
			DateTime now = DateTime.Now;
			expiry.Year.SelectText(now.Year.ToString(), true);
			// Month items are zero-based: in March, index 2 selects month 3, as GetExpirationMonth
			// confirms.
			expiry.Month.SelectAndInvoke(now.Month - 1);
			Assert.True(expiry.InputValidator.IsValid());
			Assert.Equal(now.Month, expiry.GetExpirationMonth());
			Assert.Equal(now.Year.ToString(), expiry.GetExpirationYear());
			// In January there is no earlier month in the same year, so that check is skipped.
			if (now.Month > 1)
			{
				expiry.Month.SelectAndInvoke(now.Month - 2);
				Assert.False(expiry.InputValidator.IsValid());
			}
			expiry.Year.SelectText((now.Year + 1).ToString(), true);
			Assert.True(expiry.InputValidator.IsValid());
		}

		[Fact]
		public void Amounts_TakeThePointAsDecimalSeparator_WhateverTheCulture()
		{
			Start(false);
			GUIFindCard find = Part<GUIFindCard>(Page(1), "mFindCard");
			GUIAddNewCard add = Part<GUIAddNewCard>(Page(1), "mAddCard");
			GUICombobox cards = Part<GUICombobox>(find, "mCreditInput");
			// One fund with id 7 is put into the combobox directly and selected, so the deposit
			// request has a fund without a login.
			cards.Items.SetItems(ListItemCreator.FromStringNameables(mApp, new INameString[] { new AppFundData(7, "Visa ****1111") }), true);
			cards.SelectAndInvoke(0);
			System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
			// de-DE uses a comma as its decimal separator, so each point-formatted value below
			// shows that the code does not depend on the current culture; the finally block
			// restores the culture for other tests.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			try
			{
				// A 60-second stake is posted with a point too.
				AppPlatfrom60SecRule rule = new AppPlatfrom60SecRule();
				PlatformJsonParser.Parse("{\"id\":2,\"assetId\":1}", rule);
				HttpEnabledConnection.PlatformRequest form = new HttpEnabledConnection.PlatformRequest();
				new AppSixtySecTakePositionAction(null, rule, 12.5m, GamePositionDirection.Call, 30, mApp.Model.Connection).FillPostForm(form, mApp.Model.Connection);
				// The stake of 12.5 is posted as "12.50": two decimals, with a point.
				Assert.Contains(form.Fields, f => f.Key == "amount" && f.Value == "12.50");
				Part<GUIField>(find, "mAmountInput").Text = "1234.5";
				Part<GUIFormInputErrorField>(add, "mAmount").DataInput.Text = "12.5";
				AppDepositeRequestData deposit = find.CreateDepositeRequest();
				Assert.Equal(1234.5m, deposit.Amount);
				Assert.Equal(7, deposit.FundId);
				// The typed "1234.5" is read as 1234.5 and posted as "1234.50".
				Assert.Equal("1234.50", deposit.GetPostFields()["amount"]);
				Assert.Equal(12.5m, add.CreateRequest().Amount);

				// A lone point is no amount: no deposit is made, the new card's amount is left out.
				Part<GUIField>(find, "mAmountInput").Text = ".";
				Assert.Null(find.CreateDepositeRequest());
				Part<GUIFormInputErrorField>(add, "mAmount").DataInput.Text = ".";
				// The new-card request is still built, but its Amount is null.
				Assert.Null(add.CreateRequest().Amount);
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = culture;
			}
		}

		/// <summary>
		/// Hands the reply to the action as the connection does, with the form waiting for it.
		/// </summary>
		private void Reply<T>(object form, string requestField, string callback, T request, PlatformRequestActionBase<T> action, string json, string errors) where T : class
		{
			Part<object>(form, requestField);
			// The form's pending-request field is set to this request, so the form takes the reply
			// as the answer to its current request.
			form.GetType().GetField(requestField, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, request);
			AppPlatformActionResponse response = null;
			// A null json leaves the response null, as happens when there is no answer at all; the
			// errors string is passed on as well.
			if (json != null)
			{
				response = new AppPlatformActionResponse();
				PlatformJsonParser.Parse(json, response);
			}
			action.ProccessResponse(response, errors);
		}

		[Fact]
		public void Replies_FieldErrorsGoUnderTheirFields_AMessageOnlyFailureShowsTheMessage()
		{
			Start(false);
			IPlatformConnection connection = mApp.Model.Connection;
			GUIFindCard find = Part<GUIFindCard>(Page(1), "mFindCard");
			GUIAddNewCard add = Part<GUIAddNewCard>(Page(1), "mAddCard");
			GUIComponent withdrawal = Page(2);
			// Builds a delegate that calls a non-public handler of the form by reflection, so the
			// action's completion reaches the form as it would from a live request.
			Action<T> Callback<T>(object form, string method)
			{
				MethodInfo m = form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
				return r => m.Invoke(form, new object[] { r });
			}
			bool ok;

			// Deposit: a failure without field errors (here no answer at all) shows its reason.
			AppDepositeRequestData deposit = new AppDepositeRequestData(1, "123", 20m);
			Reply(find, "mDepositeRequest", null, deposit, new DepositeAction(deposit, Callback<AppDepositeRequestData>(find, "DepositeRequestDone"), connection), null, "errorNetworkError");
			Assert.True(deposit.HasError);
			// The notification shows the resource text for the error key, not the key itself.
			Assert.Contains(mApp.ResourceManager.InternalGetStringResource("errorNetworkError"), Notification(out ok));
			Assert.False(ok);

			// New card: arrays under their fields, the expiry's plain text under the expiry; a
			// field's row partner is marked without a text.
			AppAddCreditCardRequestData card = add.CreateRequest();
			Reply(add, "mAddRequest", null, card, new AddCreditCardAction(card, Callback<AppAddCreditCardRequestData>(add, "addDone"), connection),
				"{\"message\":\"refused\",\"errors\":{\"Phone\":[\"bad phone\"],\"ExpMonth\":\"expired\",\"cardType\":[\"no type\"]}}", "refused");
			Assert.False(Screen.NotificationDialog.IsPopped);
			Assert.Equal("bad phone", Part<GUIFormInputErrorField>(add, "mPhone").Error.Text);
			Assert.True(Part<GUIFormInputErrorField>(add, "mZipCode").IsError);
			// The zip code is the phone's row partner, so it is marked with an empty text.
			Assert.Equal("", Part<GUIFormInputErrorField>(add, "mZipCode").Error.Text);
			Assert.Equal("no type", Part<GUIFormInputErrorCombo>(add, "mCardType").Error.Text);
			GUICardExpirationInput expiry = Part<GUICardExpirationInput>(add, "mExpiration");
			Assert.True(expiry.Error.Parent == expiry && expiry.Error.Text == "expired");
			// A field without an entry and not a row partner stays unmarked.
			Assert.False(Part<GUIFormInputErrorField>(add, "mCity").IsError);
			// ... and a failure with a text only shows the text.
			card = add.CreateRequest();
			// When "errors" is a plain string, there are no field errors and the text goes to a
			// notification.
			Reply(add, "mAddRequest", null, card, new AddCreditCardAction(card, Callback<AppAddCreditCardRequestData>(add, "addDone"), connection), "{\"errors\":\"card declined\"}", "card declined");
			Assert.Contains("card declined", Notification(out ok));
			Assert.False(ok);

			// Withdrawal: the amount's error rather than the general message; the message when the
			// amount has none.
			AppWithdrawalRequestData request = new AppWithdrawalRequestData(5m, "creditCard");
			Reply(withdrawal, "mRequest", null, request, new WithdrawalAction(request, Callback<AppWithdrawalRequestData>(withdrawal, "withdrawlEnd"), connection),
				"{\"message\":\"refused\",\"errors\":{\"amount\":[\"too small\"]}}", "refused");
			string text = Notification(out ok);
			Assert.True(text.Contains("too small") && !text.Contains("refused"), text);
			request = new AppWithdrawalRequestData(5m, "creditCard");
			// The only error is under a key that no field takes, so the general message is shown.
			Reply(withdrawal, "mRequest", null, request, new WithdrawalAction(request, Callback<AppWithdrawalRequestData>(withdrawal, "withdrawlEnd"), connection),
				"{\"message\":\"refused\",\"errors\":{\"other\":[\"x\"]}}", "refused");
			Assert.Contains("refused", Notification(out ok));
		}

		/// <summary>
		/// Waits for the notification, reads its text and whether it shows the OK mark, closes it.
		/// </summary>
		private string Notification(out bool ok)
		{
			Assert.True(Run(() => Screen.NotificationDialog.IsPopped), "no notification");
			// Two more frames let the dialog draw, so GUI.Draws contains it.
			Frames(2);
			// Drawings from the popup shade texture onward are taken as the dialog's.
			List<GUIDraw> dialog = GUI.Draws.SkipWhile(d => d.TextureName != mApp.Resources.SpriteSheetCommon.Unity_Popup_Shade.Name).ToList();
			// The OK mark is the V image texture; if it is missing, the message counts as a
			// failure.
			ok = dialog.Any(d => d.TextureName == mApp.Resources.SpriteSheetCommon.Unity_Image_V.Name);
			string text = string.Join("|", dialog.Where(d => d.Text != null).Select(d => d.Text));
			Screen.NotificationDialog.Close();
			// Waiting for the dialog to close keeps a later Notification call from reading this
			// one again.
			Run(() => !Screen.NotificationDialog.IsPopped);
			return text;
		}

		private decimal Balance()
		{
			string text = Part<GUILabel>(Screen.BottomContainer.mBalance, "mBalance").Text;
			// The currency sign and thousands commas are removed first: "$1,234.50" becomes
			// 1234.50.
			return decimal.Parse(text.Replace("$", "").Replace(",", ""), System.Globalization.CultureInfo.InvariantCulture);
		}

		private bool BalanceBecomes(decimal expected)
		{
			return Run(() => Balance() == expected, 8);
		}

		private GUIComponent Page(int index)
		{
			// Index 1 is the funds page and index 2 the withdrawal page, as the tests use them.
			return Part<GUIComponent[]>(Screen.MyAccountContainer, "mPages")[index];
		}

		/// <summary>
		/// Opens the deposit tab from the bottom bar and the saved-card form under the credit-card header.
		/// </summary>
		private GUIFindCard OpenSavedCardForm()
		{
			Click(Part<GUIButton>(Screen.BottomContainer, "mDeposite"));
			GUIDepositeFunds funds = (GUIDepositeFunds)Page(1);
			GUIFindCard form = Part<GUIFindCard>(funds, "mFindCard");
			Assert.True(funds.InheritedVisible);
			// Clicking the credit-card header opens the saved-card form, which is returned after
			// that.
			Click(Part<GUIDepositeListItem>(funds, "mCredit"));
			return form;
		}

		private void ChooseCard(GUICombobox combo, string name)
		{
			// The click lands 5 pixels inside the right edge of the combobox's inner item, at its
			// vertical centre; eight frames then let the list open before the item is clicked by
			// its text.
			Click(combo.InnerItem.ScreenPosition.xMax - 5, combo.InnerItem.ScreenPosition.center.y);
			Frames(8);
			Click(name);
			Assert.Equal(name, combo.InnerItem.Selected.Text);
		}

		/// <summary>
		/// Turns the mouse wheel over the list until the component is inside its view.
		/// </summary>
		private void ScrollTo(GUIScrollList list, GUIComponent c)
		{
			// At most 40 wheel steps are sent; the loop stops as soon as the component's centre is
			// inside the list.
			for (int i = 0; i < 40 && !list.ScreenPosition.Contains(c.ScreenPosition.center); i++)
			{
				Event wheel = Event.Create(EventType.ScrollWheel, list.ScreenPosition.center);
				// The wheel moves 1 when the target is below the list's centre and -1 when it is
				// above, one step per frame.
				wheel.delta = new Vector2(0f, c.ScreenPosition.center.y > list.ScreenPosition.center.y ? 1f : -1f);
				mInput.Enqueue(new List<Event> { wheel });
				Frames(1);
			}
		}

		private void Click(float x, float y)
		{
			Click(new Vector2(x, y));
		}

	}
}
