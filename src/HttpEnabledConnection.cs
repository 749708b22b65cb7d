using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// The platform connection over HTTP. Requests run on worker threads; every reply is handed
	/// back with Post and handled in Update, on the main thread, so events and action callbacks
	/// never run on a worker. All URLs except the entry come from the init reply's templates.
	/// </summary>
	public class HttpEnabledConnection : ThreadedConnection, IPlatformConnection
	{
		/// <summary>
		/// The form of one request: its fields in the order they were added.
		/// </summary>
		public class PlatformRequest
		{
			private List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

			public PlatformRequest()
			{
			}

			public void AddField(string fieldName, string value)
			{
				mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
			}

			public void AddField(string fieldName, int value)
			{
				AddField(fieldName, value.ToString(CultureInfo.InvariantCulture));
			}

			public bool HasField(string fieldName)
			{
				return mFields.Any(f => f.Key == fieldName);
			}

			public IEnumerable<KeyValuePair<string, string>> Fields
			{
				get { return mFields; }
			}

			/// <summary>
			/// The fields URL-encoded, as a form body or a query string.
			/// </summary>
			public string Encode()
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> field in mFields)
				{
					if (sb.Length > 0)
						sb.Append('&');
					sb.Append(Uri.EscapeDataString(field.Key));
					sb.Append('=');
					sb.Append(Uri.EscapeDataString(field.Value));
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// Runs each request on a thread-pool thread.
		/// </summary>
		private class ThreadPoolExecuter : IThreadExecuter
		{
			public void Execute(Action work)
			{
				ThreadPool.QueueUserWorkItem(state => work());
			}
		}

		/// <summary>
		/// What a worker hands back to the main thread for one request.
		/// </summary>
		private class Reply
		{
			public JsonData Data;
			public string Errors;
			public TimeSpan RoundTrip;
		}

		public const string NetworkError = "errorNetworkError";
		public const string SessionLost = "sessionLost";
		public const string NotLoggedIn = "notLoggedIn";
		public const string OperationFailed = "errorOperationFailed";
		private const string LoginModule = "Login";

		private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		private static readonly HttpClient mHttp = CreateHttpClient();

		private PrivotiaApplicationBase mApp;
		private string mEntryUrl;
		private PlatformSynchronizedTime mTime = new PlatformSynchronizedTime();

		private bool mInitializing;
		private int mInitGeneration;
		private bool mLoggingIn;
		private bool mCustomerRequestInProgress;
		private bool mPlatformRequestInProgress;
		private DateTime mNextPlatformAttempt = DateTime.MinValue;

		private Dictionary<string, string> mUrls = new Dictionary<string, string>();
		private Dictionary<string, string> mCurrencySymbols = new Dictionary<string, string>();
		private Dictionary<string, AppPlatformStateItem[]> mStates = new Dictionary<string, AppPlatformStateItem[]>();
		private Dictionary<string, GameLogicBase> mGameLogics = new Dictionary<string, GameLogicBase>();
		private List<TakePlatformActionBase> mWaitingActions = new List<TakePlatformActionBase>();
		private string[] mStreamerUrls;
		private string mLanguage;
		private string mLabelCurrency;
		private string[] mLanguages = new string[0];
		private AppPlatformCountryObject[] mCountries;
		private AppPlatformCurrencyObject[] mCurrencies;

		/// <summary>
		/// A connection to the platform API entry of the settings.
		/// </summary>
		public HttpEnabledConnection(PrivotiaApplicationBase app) : this(app, ServerSettings.PlatformApiEntry)
		{
		}

		public HttpEnabledConnection(PrivotiaApplicationBase app, string entryUrl)
		{
			mApp = app;
			mEntryUrl = entryUrl;
		}

		private static HttpClient CreateHttpClient()
		{
			HttpClient client = new HttpClient();
			client.Timeout = TimeSpan.FromSeconds(20);
			return client;
		}

		public override IThreadExecuter GetThreadExecuter()
		{
			return new ThreadPoolExecuter();
		}

		#region State

		public bool IsInitilzied { get; private set; }

		public bool IsLoggedIn { get; private set; }

		public bool IsPlatformReady { get; private set; }

		public string ApiBaseUrl { get; private set; }

		public string SessionID { get; private set; }

		public string LabelName { get; private set; }

		public AppPlatformTerms Terms { get; private set; }

		public JsonData ServerConfig { get; private set; }

		public string RegulationStatus { get; private set; }

		public IPlatformTime Time
		{
			get { return mTime; }
		}

		public AppPlatformSettings Settings { get; private set; }

		public AppPlatformData PlatformData { get; private set; }

		public AppPlatformCustomerData CustomerData { get; private set; }

		public GameStreamingAssetManager StreamingAssets { get; private set; }

		public IEnumerable<string> SupportedLanguages
		{
			get { return mLanguages; }
		}

		public IEnumerable<AppPlatformCountryObject> Countries
		{
			get { return mCountries; }
		}

		public IEnumerable<AppPlatformCurrencyObject> Currencies
		{
			get { return mCurrencies; }
		}

		/// <summary>
		/// The customer's stored cards; empty, never null, when there are none.
		/// </summary>
		public IEnumerable<AppFundData> FundItems
		{
			get
			{
				if (CustomerData == null || CustomerData.data == null || CustomerData.data.creditCards == null)
					return new AppFundData[0];
				return CustomerData.data.creditCards.Where(f => f != null && f.IsValid()).ToArray();
			}
		}

		/// <summary>
		/// The logged-in customer's currency, else the label's.
		/// </summary>
		public string CurrencyType
		{
			get
			{
				AppPlatfromCustomerSpecificData customer = CustomerData != null ? CustomerData.GetSpeicificData() : null;
				if (IsLoggedIn && customer != null && !string.IsNullOrEmpty(customer.currency))
					return customer.currency;
				return mLabelCurrency;
			}
		}

		/// <summary>
		/// Setting another language raises OnLanguageChanging, loads that language's terms and then
		/// raises OnLanguageChanged. The choice is kept for the next start.
		/// </summary>
		public string CurrentLanguage
		{
			get { return mLanguage; }
			set
			{
				if (string.IsNullOrEmpty(value) || value == mLanguage)
					return;
				if (!IsInitilzied)
				{
					mLanguage = value;
					return;
				}
				RaiseLanguageChanging();
				mLanguage = value;
				BuildInfo.SetLangInfo(value);
				LoadTerms(value, mInitGeneration, null);
			}
		}

		public string GetBaseUrl(string name)
		{
			string url;
			if (name != null && mUrls.TryGetValue(name, out url))
				return url;
			return null;
		}

		/// <summary>
		/// Null when the country has no states.
		/// </summary>
		public IEnumerable<AppPlatformStateItem> GetStates(string countryCode)
		{
			AppPlatformStateItem[] states;
			if (countryCode == null || !mStates.TryGetValue(countryCode, out states) || states == null || states.Length == 0)
				return null;
			return states;
		}

		public AppPlatformAssetEntry GetAssetDataById(int id)
		{
			if (PlatformData == null || PlatformData.data == null || PlatformData.data.assets == null)
				return null;
			AppPlatformAssetData asset = PlatformData.data.assets.FirstOrDefault(a => a != null && a.id == id);
			if (asset == null)
				return null;
			IEnumerable<AppPlatformTradingTime> times = new AppPlatformTradingTime[0];
			if (PlatformData.data.assetsTradingTimes != null)
				times = PlatformData.data.assetsTradingTimes.Where(t => t != null && t.assetId == id).ToArray();
			return new AppPlatformAssetEntry(asset, times);
		}

		/// <summary>
		/// The option as the game registered under gameId knows it, or null when that game does not
		/// offer it.
		/// </summary>
		public AppPlatformOptionBase GetOptionByOptionId(string gameId, string optionId)
		{
			GameLogicBase logic;
			if (gameId == null || optionId == null || !mGameLogics.TryGetValue(gameId, out logic))
				return null;
			if (logic.OptionFilter == null)
				return null;
			return logic.OptionFilter.OptionById(optionId);
		}

		public void RegisterGameLogic(GameLogicBase logic)
		{
			if (logic == null)
				return;
			mGameLogics[logic.GameName] = logic;
		}

		/// <summary>
		/// The amount with two decimals and the currency's symbol when the init reply gave one. A
		/// null currency is the account's currency.
		/// </summary>
		public string FormatCurrency(decimal amount, string currencyName)
		{
			string code = currencyName ?? CurrencyType;
			string symbol = string.Empty;
			if (code != null && mCurrencySymbols.ContainsKey(code))
				symbol = mCurrencySymbols[code];
			string number = Math.Abs(amount).ToString("#,0.00", CultureInfo.InvariantCulture);
			return (amount < 0 ? "-" : string.Empty) + symbol + number;
		}

		#endregion

		#region Frame

		/// <summary>
		/// Runs the queued replies, pumps the streamer, sends the actions that waited for the
		/// platform and refetches the platform and customer data once the server's cache time ends.
		/// </summary>
		public override void Update()
		{
			base.Update();
			if (StreamingAssets != null)
				StreamingAssets.Update();
			SendWaitingActions();
			if (IsInitilzied && !mPlatformRequestInProgress && DateTime.UtcNow >= mNextPlatformAttempt
			    && (PlatformData == null || PlatformData.GetExpiryTime() <= DateTime.UtcNow))
			{
				RequestPlatformData();
			}
			if (IsLoggedIn && !mCustomerRequestInProgress && CustomerData != null && CustomerData.GetExpiryTime() <= DateTime.UtcNow)
			{
				RefreshCustomerData(EventArgs.Empty, null);
			}
		}

		public void ApplicationPause(bool pause)
		{
			if (StreamingAssets == null)
				return;
			if (pause)
			{
				StreamingAssets.End();
				return;
			}
			StreamingAssets.Start();
			if (IsLoggedIn)
				RefreshCustomerData(EventArgs.Empty, null);
		}

		public void ApplicationQuit()
		{
			if (StreamingAssets != null)
				StreamingAssets.End();
		}

		#endregion

		#region Session

		/// <summary>
		/// Opens a new session: the init reply, then the terms of the language, then OnInitialized
		/// and the streamer, then the platform data. A failure raises ConnectionFailed. A customer
		/// logged in on the old session is logged out as "sessionLost".
		/// </summary>
		public void Initialize()
		{
			if (mInitializing)
				return;
			mInitializing = true;
			int generation = ++mInitGeneration;
			IsInitilzied = false;
			IsPlatformReady = false;
			PlatformData = null;
			if (IsLoggedIn)
				SetLoggedOut(new EventArg<string>(SessionLost));
			SessionID = null;

			string lang = mLanguage ?? BuildInfo.GetLangInfo();
			PlatformRequest form = new PlatformRequest();
			form.AddField("lang", lang);
			form.AddField("version", BuildInfo.BuildId);
			form.AddField("platform", BuildInfo.Platform);
			DateTime queryTime = DateTime.UtcNow;
			Send(mEntryUrl, form, true, false, reply => {
				if (generation != mInitGeneration)
					return;
				if (reply.Errors != null || reply.Data == null || !reply.Data.IsObject)
				{
					mInitializing = false;
					GameLogger.ErrorLog("init failed: " + reply.Errors);
					RaiseConnectionFailed();
					return;
				}
				ApplyInitReply(reply.Data, queryTime, reply.RoundTrip);
				// The asked language when the label offers it, else the label's default.
				string language = lang;
				if (!mLanguages.Contains(language))
					language = ReadString(reply.Data, "defaultLanguage") ?? language;
				mLanguage = language;
				LoadTerms(language, generation, () => {
					mInitializing = false;
					IsInitilzied = true;
					RaiseLanguageChanged();
					RaiseInitialized();
					StartStreamer();
					RequestPlatformData();
				});
			});
		}

		private void ApplyInitReply(JsonData data, DateTime queryTime, TimeSpan roundTrip)
		{
			SessionID = ReadString(data, "sessionId");
			ApiBaseUrl = ReadString(data, "apiBaseUrl");
			LabelName = ReadString(data, "labelName");
			mLabelCurrency = ReadString(data, "currency");
			ServerConfig = Member(data, "config");
			Settings = PlatformJsonParser.ToObject<AppPlatformSettings>(Member(data, "settings"));
			mCountries = PlatformJsonParser.ToObject<AppPlatformCountryObject[]>(Member(data, "countries"));
			mCurrencies = PlatformJsonParser.ToObject<AppPlatformCurrencyObject[]>(Member(data, "currencies"));
			mLanguages = PlatformJsonParser.ToObject<string[]>(Member(data, "languages")) ?? new string[0];
			mStreamerUrls = PlatformJsonParser.ToObject<string[]>(Member(data, "streamerUrls"));

			mUrls.Clear();
			JsonData urlData = Member(data, "urls");
			if (urlData != null && urlData.IsObject)
			{
				foreach (string key in urlData.Keys)
				{
					if (urlData[key] != null && urlData[key].IsString)
						mUrls[key] = (string)urlData[key];
				}
			}

			mCurrencySymbols.Clear();
			JsonData symbols = Member(data, "currencySymbols");
			if (symbols != null && symbols.IsObject)
			{
				foreach (string key in symbols.Keys)
				{
					if (symbols[key] != null && symbols[key].IsString)
						mCurrencySymbols[key] = (string)symbols[key];
				}
			}

			mStates.Clear();
			JsonData states = Member(data, "states");
			if (states != null && states.IsObject)
			{
				foreach (string key in states.Keys)
				{
					mStates[key] = PlatformJsonParser.ToObject<AppPlatformStateItem[]>(states[key]);
				}
			}

			long serverMilliseconds;
			string serverTime = ReadString(data, "serverTime");
			if (serverTime != null && long.TryParse(serverTime, NumberStyles.Integer, CultureInfo.InvariantCulture, out serverMilliseconds))
			{
				int offsetMinutes = 0;
				string offset = ReadString(data, "timeZoneOffset");
				if (offset != null)
					int.TryParse(offset, NumberStyles.Integer, CultureInfo.InvariantCulture, out offsetMinutes);
				mTime.SetQuery(Epoch.AddMilliseconds(serverMilliseconds), queryTime, roundTrip,
				               TimeSpan.FromMinutes(offsetMinutes), ReadString(data, "timeZoneName") ?? "GMT");
			}
		}

		/// <summary>
		/// Loads the terms of the language into Terms. Without a callback this is a language change
		/// and ends with OnLanguageChanged.
		/// </summary>
		private void LoadTerms(string language, int generation, Action loaded)
		{
			PlatformRequest form = new PlatformRequest();
			form.AddField("lang", language);
			SendKey("Terms", form, reply => {
				if (generation != mInitGeneration)
					return;
				if (reply.Errors != null || reply.Data == null)
				{
					GameLogger.ErrorLog("terms failed: " + reply.Errors);
					if (loaded != null)
					{
						mInitializing = false;
						RaiseConnectionFailed();
					}
					return;
				}
				AppPlatformTerms terms = PlatformJsonParser.ToObject<AppPlatformTerms>(reply.Data);
				JsonData all = new JsonData();
				all["AllTerms"] = reply.Data;
				PlatformJsonParser.Fill(terms, all);
				Terms = terms;
				if (loaded != null)
					loaded();
				else if (language == mLanguage)
					RaiseLanguageChanged();
			});
		}

		private void StartStreamer()
		{
			if (mStreamerUrls == null || mStreamerUrls.Length == 0)
				return;
			if (StreamingAssets != null)
			{
				StreamingAssets.TimeUpdated -= StreamerTimeUpdated;
				StreamingAssets.End();
			}
			StreamingAssets = new GameStreamingAssetManager(mApp, mStreamerUrls, mTime);
			StreamingAssets.SetLabelName(LabelName);
			StreamingAssets.TimeUpdated += StreamerTimeUpdated;
			StreamingAssets.Start();
		}

		/// <summary>
		/// The streamer's clock arrives in whole seconds, so the platform time is only moved when it
		/// is off by more than two seconds.
		/// </summary>
		private void StreamerTimeUpdated()
		{
			DateTime serverUtc = Epoch.AddSeconds(StreamingAssets.UnixTimeStamp);
			if (Math.Abs((mTime.UtcNow - serverUtc).TotalSeconds) > 2)
				mTime.SetQuery(serverUtc, DateTime.UtcNow, TimeSpan.Zero);
		}

		private void RequestPlatformData()
		{
			if (mPlatformRequestInProgress || !IsInitilzied)
				return;
			mPlatformRequestInProgress = true;
			int generation = mInitGeneration;
			SendKey("Platform", new PlatformRequest(), reply => {
				mPlatformRequestInProgress = false;
				if (generation != mInitGeneration)
					return;
				if (reply.Errors != null || reply.Data == null)
				{
					GameLogger.ErrorLog("platform data failed: " + reply.Errors);
					mNextPlatformAttempt = DateTime.UtcNow.AddSeconds(5);
					if (reply.Errors == SessionLost && IsLoggedIn)
						SetLoggedOut(new EventArg<string>(SessionLost));
					return;
				}
				PlatformData = PlatformJsonParser.ToObject<AppPlatformData>(reply.Data);
				bool wasReady = IsPlatformReady;
				IsPlatformReady = PlatformData != null;
				if (IsPlatformReady && !wasReady)
					RaisePlatformReady();
				else if (IsPlatformReady)
					RaisePositionDataRefresh(EventArgs.Empty);
			});
		}

		/// <summary>
		/// Sends the e-mail (or customer id) and password. Success loads the customer data, then sets
		/// IsLoggedIn, switches the balance feed and raises OnLoggedIn. Failure raises OnError with
		/// the module "Login".
		/// </summary>
		public void Login(Dictionary<string, string> data)
		{
			if (!IsInitilzied || IsLoggedIn || mLoggingIn || data == null)
				return;
			mLoggingIn = true;
			PlatformRequest form = new PlatformRequest();
			foreach (KeyValuePair<string, string> field in data)
				form.AddField(field.Key, field.Value);
			int generation = mInitGeneration;
			SendKey("Login", form, reply => {
				if (generation != mInitGeneration)
				{
					mLoggingIn = false;
					return;
				}
				if (reply.Errors != null)
				{
					mLoggingIn = false;
					RaiseError(LoginModule, reply.Errors);
					return;
				}
				string regulation = ReadString(reply.Data, "regulationStatus");
				SendKey("Customer", new PlatformRequest(), customerReply => {
					mLoggingIn = false;
					if (generation != mInitGeneration)
						return;
					AppPlatformCustomerData customer = customerReply.Errors == null
						? PlatformJsonParser.ToObject<AppPlatformCustomerData>(customerReply.Data) : null;
					if (customer == null || customer.GetSpeicificData() == null || !customer.GetSpeicificData().id.HasValue)
					{
						RaiseError(LoginModule, customerReply.Errors ?? NetworkError);
						return;
					}
					CustomerData = customer;
					RegulationStatus = regulation;
					IsLoggedIn = true;
					if (StreamingAssets != null)
						StreamingAssets.SetBalanceSource(LabelName, (int)customer.GetSpeicificData().id.Value);
					RaiseLoggedIn(new PlatformLoggedInEventArgs());
				});
			});
		}

		/// <summary>
		/// Ends the customer's login at once and tells the server; the session itself stays.
		/// </summary>
		public void Logout()
		{
			if (!IsLoggedIn)
				return;
			SendKey("Logout", new PlatformRequest(), reply => {
				if (reply.Errors != null)
					GameLogger.ErrorLog("logout: " + reply.Errors);
			});
			SetLoggedOut(EventArgs.Empty);
		}

		private void SetLoggedOut(EventArgs args)
		{
			IsLoggedIn = false;
			CustomerData = null;
			RegulationStatus = null;
			if (StreamingAssets != null)
				StreamingAssets.SetBalanceSource(null, 0);
			RaiseLoggedOut(args);
		}

		/// <summary>
		/// Reloads the customer data (positions, cards, details), raises OnPositionDataRefresh with
		/// the given arguments, e.g. SimpleEventArgs("Canceled") after a cancel, and then runs
		/// refreshed. A failed reload leaves the old data and raises nothing, but still runs
		/// refreshed.
		/// </summary>
		public void RefreshCustomerData(EventArgs refreshArgs, Action refreshed)
		{
			if (!IsLoggedIn)
			{
				if (refreshed != null)
					Post(state => refreshed(), null);
				return;
			}
			mCustomerRequestInProgress = true;
			int generation = mInitGeneration;
			SendKey("Customer", new PlatformRequest(), reply => {
				mCustomerRequestInProgress = false;
				if (generation == mInitGeneration && IsLoggedIn)
				{
					AppPlatformCustomerData customer = reply.Errors == null ? PlatformJsonParser.ToObject<AppPlatformCustomerData>(reply.Data) : null;
					if (customer != null)
					{
						CustomerData = customer;
						RaisePositionDataRefresh(refreshArgs ?? EventArgs.Empty);
					}
					else
					{
						GameLogger.ErrorLog("customer data failed: " + reply.Errors);
						if (reply.Errors == SessionLost)
							SetLoggedOut(new EventArg<string>(SessionLost));
					}
				}
				if (refreshed != null)
					refreshed();
			});
		}

		/// <summary>
		/// Reports a call/put press to the server; the answer is not used.
		/// </summary>
		public void SendClick(string productName, string direction, int assetId, string optionId)
		{
			if (!IsInitilzied)
				return;
			PlatformRequest form = new PlatformRequest();
			form.AddField("productName", productName);
			form.AddField("direction", direction);
			form.AddField("assetId", assetId);
			form.AddField("optionId", optionId);
			SendKey("Click", form, reply => {
				if (reply.Errors != null)
					GameLogger.DebugLog("click: " + reply.Errors);
			});
		}

		#endregion

		#region Actions

		/// <summary>
		/// Sends the action to the URL of its ActionName. An action waits while the session is not
		/// open or while it needs the platform data and that is not loaded; an action that needs a
		/// login while nobody is logged in, that is not valid, that has no URL or whose form cannot be
		/// filled fails at once with ProccessResponse(null, error). Every outcome reaches the action
		/// on the main thread, from Update.
		/// </summary>
		public void TakeAction(TakePlatformActionBase action)
		{
			if (action == null)
				return;
			if (!IsInitilzied || (action.RequiresLogin && !IsPlatformReady))
			{
				if (!mWaitingActions.Contains(action))
					mWaitingActions.Add(action);
				return;
			}
			string error = null;
			string url = null;
			PlatformRequest form = new PlatformRequest();
			IJsonParsable response = null;
			if (action.RequiresLogin && !IsLoggedIn)
			{
				error = NotLoggedIn;
			}
			else if (!action.IsValid)
			{
				error = OperationFailed;
			}
			else
			{
				string template = GetBaseUrl(action.ActionName);
				if (template == null)
				{
					error = OperationFailed;
					GameLogger.ErrorLog("no url for action " + action.ActionName);
				}
				else
				{
					url = action.FormatUrl(ApiBaseUrl, template, this);
					if (action.ForceSecure && url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
						url = "https://" + url.Substring("http://".Length);
					if (!action.FillPostForm(form, this))
						error = OperationFailed;
					else
						response = action.CreateResponseObject();
				}
			}
			if (error != null)
			{
				Post(state => Complete(action, null, error), null);
				return;
			}
			action.Taken();
			int generation = mInitGeneration;
			Send(url, form, action.IsPost, true, reply => {
				object result = null;
				if (reply.Data != null && (reply.Errors == null || action.ParseErrors) && response != null)
				{
					PlatformJsonParser.Fill(response, reply.Data);
					result = response;
				}
				if (reply.Errors == SessionLost && IsLoggedIn && generation == mInitGeneration)
					SetLoggedOut(new EventArg<string>(SessionLost));
				Complete(action, result, reply.Errors == SessionLost ? mApp.NativeTerms.downloadApp.SessionLostError : reply.Errors);
			});
		}

		private void Complete(TakePlatformActionBase action, object result, string errors)
		{
			try
			{
				action.ProccessResponse(result, errors);
			}
			finally
			{
				action.OnDone();
			}
		}

		private void SendWaitingActions()
		{
			if (mWaitingActions.Count == 0 || !IsInitilzied)
				return;
			TakePlatformActionBase[] waiting = mWaitingActions.ToArray();
			mWaitingActions.Clear();
			foreach (TakePlatformActionBase action in waiting)
				TakeAction(action);
		}

		#endregion

		#region Transport

		private void SendKey(string key, PlatformRequest form, Action<Reply> done)
		{
			string template = GetBaseUrl(key);
			if (template == null)
			{
				GameLogger.ErrorLog("no url for " + key);
				Reply reply = new Reply();
				reply.Errors = OperationFailed;
				Post(state => done(reply), null);
				return;
			}
			Send(string.Format(template, ApiBaseUrl), form, true, true, done);
		}

		/// <summary>
		/// Sends the request on a worker and hands the reply to done on the main thread. The reply's
		/// errors are null on success; a reply that did not arrive or is not JSON gives
		/// errorNetworkError; an "errors" member is turned into text: a string as it is, else the
		/// reply's message, else its JSON.
		/// </summary>
		private void Send(string url, PlatformRequest form, bool isPost, bool withSession, Action<Reply> done)
		{
			if (withSession)
			{
				if (SessionID != null && !form.HasField("sessionId"))
					form.AddField("sessionId", SessionID);
				if (mLanguage != null && !form.HasField("lang"))
					form.AddField("lang", mLanguage);
			}
			string body = form.Encode();
			Executer.Execute(() => {
				Reply reply = new Reply();
				Stopwatch watch = Stopwatch.StartNew();
				try
				{
					HttpRequestMessage request;
					if (isPost)
					{
						request = new HttpRequestMessage(HttpMethod.Post, url);
						request.Content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
					}
					else
					{
						string query = body.Length == 0 ? url : url + (url.Contains("?") ? "&" : "?") + body;
						request = new HttpRequestMessage(HttpMethod.Get, query);
					}
					using (HttpResponseMessage response = mHttp.Send(request))
					using (StreamReader reader = new StreamReader(response.Content.ReadAsStream(), Encoding.UTF8))
					{
						string text = reader.ReadToEnd();
						reply.RoundTrip = watch.Elapsed;
						if (!response.IsSuccessStatusCode)
						{
							reply.Errors = NetworkError;
							GameLogger.ErrorLog("http " + (int)response.StatusCode + " " + url);
						}
						else
						{
							reply.Data = JsonMapper.ToObject(text);
							reply.Errors = ErrorsOf(reply.Data);
						}
					}
				}
				catch (Exception e)
				{
					reply.Data = null;
					reply.Errors = NetworkError;
					GameLogger.ErrorLog("request failed " + url + ": " + e.Message);
				}
				Post(state => done(reply), null);
			});
		}

		private static string ErrorsOf(JsonData data)
		{
			if (data == null || !data.IsObject || !data.Keys.Contains("errors"))
				return null;
			JsonData errors = data["errors"];
			if (errors == null)
				return null;
			if (errors.IsString)
				return (string)errors;
			string message = ReadString(data, "message");
			if (!string.IsNullOrEmpty(message))
				return message;
			return errors.ToJson();
		}

		private static JsonData Member(JsonData data, string key)
		{
			if (data == null || !data.IsObject || !data.Keys.Contains(key))
				return null;
			return data[key];
		}

		private static string ReadString(JsonData data, string key)
		{
			JsonData value = Member(data, key);
			if (value == null)
				return null;
			return PlatformJsonParser.ToObject<string>(value);
		}

		#endregion
	}
}
