/*
 * Holds the texts of the reply's downloadApp group as settable string properties, each named after
 * its term key, so the exact spelling and case of a property name is what ties it to its key. A
 * model reads a single term through the application's instance, as the sell model reads
 * sellConfirmationPopupDescription through NativeTermsDownload. The names mix PascalCase and
 * camelCase and are sorted ordinally, with capitalised names first.
 */
namespace AssemblyCSharp
{
	/// <summary>
	/// The terms of the reply's "downloadApp" group, one string property per term key (the
	/// terms source reads every public string property, so each term must be one).
	/// </summary>
	public class AppPlatformDownloadTerms : IJsonParsable
	{
		/// <summary>
		/// Does nothing, so every term starts null until something sets it.
		/// </summary>
		public AppPlatformDownloadTerms()
		{
		}

		/// <summary>
		/// These setters are public, unlike the private setters of the other reply classes, so the
		/// terms can be filled from outside this class.
		/// </summary>
		public string AcceptTermsError { get; set; }
		public string AllTransactions { get; set; }
		public string AlreadyLoggedIn { get; set; }
		public string AsDictionary { get; set; }
		public string BankingHistoryDeposit { get; set; }
		public string BankingHistoryFrom { get; set; }
		public string BankingHistoryTo { get; set; }
		public string BankingHistoryTransactionDetails { get; set; }
		public string BankingHistoryType { get; set; }
		public string BankingHistoryWithdrawal { get; set; }
		public string ChangePasswordPopupTitle { get; set; }
		public string DepositFundsWrongFigure { get; set; }
		public string DepositNewCardCloseButton { get; set; }
		/// <summary>
		/// The twelve expiration month terms are in alphabetical order, April first, not calendar
		/// order, so a month list has to pick them by name rather than by property order.
		/// </summary>
		public string DepositNewCardExpirationApril { get; set; }
		public string DepositNewCardExpirationAugust { get; set; }
		public string DepositNewCardExpirationDecember { get; set; }
		public string DepositNewCardExpirationFebruary { get; set; }
		public string DepositNewCardExpirationJanuary { get; set; }
		public string DepositNewCardExpirationJuly { get; set; }
		public string DepositNewCardExpirationJune { get; set; }
		public string DepositNewCardExpirationMarch { get; set; }
		public string DepositNewCardExpirationMay { get; set; }
		public string DepositNewCardExpirationNovember { get; set; }
		public string DepositNewCardExpirationOctober { get; set; }
		public string DepositNewCardExpirationSeptember { get; set; }
		public string DepositNewCardUnitedStates { get; set; }
		public string DoubleYourInvestment { get; set; }
		public string Female { get; set; }
		public string ForceNewerVersion { get; set; }
		public string Gender { get; set; }
		public string MainScreenExit { get; set; }
		public string MainScreenExpiryChart { get; set; }
		public string MainScreenIconAssetIndex { get; set; }
		public string MainScreenIconBankingHistory { get; set; }
		public string MainScreenIconMyAccount { get; set; }
		public string MainScreenMyAssets { get; set; }
		public string MainScreenOpenPositions { get; set; }
		public string MainScreenTrade { get; set; }
		public string Male { get; set; }
		public string MyAccountWithdrawalRequest { get; set; }
		public string NewsOnnTextFeed { get; set; }
		public string NoFutureTimeError { get; set; }
		public string NoLoginGuest { get; set; }
		public string NoTradingCaption { get; set; }
		/// <summary>
		/// NoTradingCategoryCation keeps its spelling, since a corrected name would no longer match
		/// its term key.
		/// </summary>
		public string NoTradingCategoryCation { get; set; }
		public string PromptNewerVersion { get; set; }
		public string SessionLostError { get; set; }
		public string TodaysTraderChoice { get; set; }
		public string TradeScreenPositionSellReload { get; set; }
		/// <summary>
		/// From here on the names start lower-case, and ordinal sorting places them after every
		/// capitalised name.
		/// </summary>
		public string birthdayAgeLimit { get; set; }
		public string customerId { get; set; }
		/// <summary>
		/// The odd casing of doubleupCOnfirmationPopupDescription, like
		/// openAccountAllreadyHaveAnAccountQuestion below, is part of the key and must stay as it
		/// is.
		/// </summary>
		public string doubleupCOnfirmationPopupDescription { get; set; }
		/// <summary>
		/// errorCheckInternetConnection and errorNetworkError are also properties of the mobileApps
		/// group; the two are separate properties, so each group keeps its own text.
		/// </summary>
		public string errorCheckInternetConnection { get; set; }
		public string errorNetworkError { get; set; }
		public string expiredPositionCallPut { get; set; }
		public string expiredPositionTradeResult { get; set; }
		public string expiredRatesCaption { get; set; }
		public string forgotPasswordRememberYourPasswordText { get; set; }
		public string invalidCustomerId { get; set; }
		public string openAccountAllreadyHaveAnAccountQuestion { get; set; }
		public string openAccountPleaseAcceptOurTerms { get; set; }
		public string openPositionChart { get; set; }
		public string openPositionsCallPut { get; set; }
		public string regulationRegistrationStatusPendingPopupButtonContinue { get; set; }
		public string regulationRegistrationStatusPendingPopupButtonNotnow { get; set; }
		public string rolloverConfirmationPopupExpiry { get; set; }
		public string rolloverConfirmationPopupInvestment { get; set; }
		public string rolloverConfirmationPopupPayout { get; set; }
		/// <summary>
		/// The sell model shows this text when an offered sell price runs out, as the prompt of the
		/// dialog's reload mode.
		/// </summary>
		public string sellConfirmationPopupDescription { get; set; }
		public string sixtySecondsExpiry { get; set; }
		public string totalEstimatedProfits { get; set; }
		public string tradeAllAssetsCategory { get; set; }
		public string tradeTimeRemaining { get; set; }
	}
}
