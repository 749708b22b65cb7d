/*
 * Holds read-only flags, texts, numbers and per-key lookups that the client reads to decide which
 * screens, fields, options and formats it shows. Because the interface has only getters and
 * queries, no value can be changed through it.
 */
namespace AssemblyCSharp
{
	/// <summary>
	/// The label's configuration: defaults at start, the server's values once the connection has
	/// initialized.
	/// </summary>
	public interface IAppConfig
	{
		bool ForcedLoginScreen { get; }

		bool HasAssetIndex { get; }

		bool ShowBankingHistory { get; }

		bool ShowCandle { get; }

		bool AllowNonRegulator { get; }

		bool AccountNumberGui { get; }

		bool HideDepositOption { get; }

		bool HideWithdrawalOption { get; }

		bool UnsecureDepositeRedirectIncludeCustomerId { get; }

		bool ShowNewAccountPersonalId { get; }

		bool ShowNewAccountBirthday { get; }

		bool ShowNewAccountGender { get; }

		bool ShowAcceptTerms { get; }

		bool loginByCustomerId { get; }

		bool AvoidPreClickPost { get; }

		string NewVersionUrl { get; }

		string MinVersion { get; }

		string DialogVersion { get; }

		string ForgotPasswordRedirectUrl { get; }

		string UnsecureDepositeRedirect { get; }

		string ForceWebOpenAccountUrl { get; }

		string redirectCompleteRegulationURL { get; }

		string PasswordAuthUrl { get; }

		string PercentFormat { get; }

		string ForceCurrency { get; }

		string ConfirmationDialogTimeFormat { get; }

		string WithdrawlPaymentMethod { get; }

		int ForcedCountryCode { get; }

		int ConfirmationCountDownTime { get; }

		double PositionNoCancelTime { get; }

		/// <summary>
		/// Typed as object, so each caller has to cast it to the shape it expects.
		/// </summary>
		object ForcedExtraFields { get; }

		/// <summary>
		/// These lookups take a key (a menu item, game name, deposit type, field name or language),
		/// so one configuration can answer differently for each key.
		/// </summary>
		bool IsDisabled(string menuItemId);

		bool PreConfirmation(string gameName);

		bool IsCancelDisabled(string gameName);

		string GetOptionFormat(string gameName);

		string GetSelectedOptionFormat(string gameName);

		bool HasDepositType(string depositType);

		bool PersonalDetailsReadOnly(string fieldName);

		string GetTermsUrl(string language);

		string GetCurrentSkin(string language);
	}
}
