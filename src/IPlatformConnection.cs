using System;
using System.Collections.Generic;
using LitJson;

namespace AssemblyCSharp
{
	/// <summary>
	/// The program's link to the trading platform: session, reference data, customer data, terms,
	/// the streamer and the actions sent to the server. Events are raised on the main thread, from
	/// Update.
	/// </summary>
	public interface IPlatformConnection
	{
		/// <summary>
		/// Raised after every successful (re)initialization.
		/// </summary>
		event EventHandler<EventArgs> OnInitialized;

		/// <summary>
		/// Raised when the initialization could not reach the platform.
		/// </summary>
		event EventHandler<EventArgs> ConnectionFailed;

		/// <summary>
		/// Raised once the platform data (assets, options, rules) is loaded.
		/// </summary>
		event EventHandler<EventArgs> OnPlatformReady;

		event EventHandler<PlatformLoggedInEventArgs> OnLoggedIn;

		/// <summary>
		/// The arguments are an EventArg&lt;string&gt; with "sessionLost" when the server dropped the
		/// session.
		/// </summary>
		event EventHandler<EventArgs> OnLoggedOut;

		event EventHandler<PlatformErrorEventArgs> OnError;

		event EventHandler<EventArgs> OnLanguageChanging;

		/// <summary>
		/// Raised once the terms of CurrentLanguage are loaded.
		/// </summary>
		event EventHandler<EventArgs> OnLanguageChanged;

		/// <summary>
		/// Raised when the customer's positions were reloaded; the arguments are a SimpleEventArgs
		/// with "Canceled" after a cancelled position.
		/// </summary>
		event EventHandler<EventArgs> OnPositionDataRefresh;

		void Initialize();

		/// <summary>
		/// Runs the callbacks that replies queued since the last call. Called once a frame.
		/// </summary>
		void Update();

		bool IsInitilzied { get; }

		bool IsLoggedIn { get; }

		bool IsPlatformReady { get; }

		string ApiBaseUrl { get; }

		string SessionID { get; }

		string LabelName { get; }

		string CurrentLanguage { get; set; }

		IEnumerable<string> SupportedLanguages { get; }

		/// <summary>
		/// The terms of CurrentLanguage, or null until they are loaded.
		/// </summary>
		AppPlatformTerms Terms { get; }

		/// <summary>
		/// The label's configuration values from the init reply, or null before it.
		/// </summary>
		JsonData ServerConfig { get; }

		string RegulationStatus { get; }

		string CurrencyType { get; }

		IPlatformTime Time { get; }

		AppPlatformSettings Settings { get; }

		/// <summary>
		/// The platform catalogue (assets, trading times, options, rules), or null until loaded.
		/// </summary>
		AppPlatformData PlatformData { get; }

		AppPlatformCustomerData CustomerData { get; }

		GameStreamingAssetManager StreamingAssets { get; }

		IEnumerable<AppPlatformCountryObject> Countries { get; }

		IEnumerable<AppPlatformCurrencyObject> Currencies { get; }

		IEnumerable<AppFundData> FundItems { get; }

		IEnumerable<AppPlatformStateItem> GetStates(string countryCode);

		AppPlatformAssetEntry GetAssetDataById(int id);

		AppPlatformOptionBase GetOptionByOptionId(string gameId, string optionId);

		string GetBaseUrl(string name);

		string FormatCurrency(decimal amount, string currencyName);

		void Login(Dictionary<string, string> data);

		void Logout();

		void TakeAction(TakePlatformActionBase action);

		void RegisterGameLogic(GameLogicBase logic);

		/// <summary>
		/// Reloads the customer data, raises OnPositionDataRefresh with the given arguments and then
		/// runs refreshed (which may be null); refreshed also runs when the reload failed or nobody is
		/// logged in.
		/// </summary>
		void RefreshCustomerData(EventArgs refreshArgs, Action refreshed);

		void SendClick(string productName, string direction, int assetId, string optionId);

		void ApplicationPause(bool pause);

		void ApplicationQuit();
	}
}
