/*
 * Holds the texts of the reply's mobileApps group as settable string properties whose names are
 * their term keys, all camelCase and sorted alphabetically. The sell and rollover models read
 * processing and errorNetworkError through the main model's NativeTerms while they wait for a
 * request or report its failure.
 */
namespace AssemblyCSharp
{
	/// <summary>
	/// The terms of the reply's "mobileApps" group, one string property per term key (the
	/// terms source reads every public string property, so each term must be one).
	/// </summary>
	public class AppPlatformMobileTerms : IJsonParsable
	{
		/// <summary>
		/// Does nothing, so every term starts null until set.
		/// </summary>
		public AppPlatformMobileTerms()
		{
		}

		/// <summary>
		/// A property is tied to its key by its name, so renaming one changes which term it holds,
		/// and a property that is never set stays null.
		/// </summary>
		public string accountNumber { get; set; }
		public string addNewCreditCard { get; set; }
		public string address { get; set; }
		public string apply { get; set; }
		public string approve { get; set; }
		public string asset { get; set; }
		public string balance { get; set; }
		public string binaryOption { get; set; }
		public string call { get; set; }
		public string cancel { get; set; }
		public string canceled { get; set; }
		public string changePassword { get; set; }
		public string city { get; set; }
		public string confirmation { get; set; }
		public string country { get; set; }
		public string creditCard { get; set; }
		public string creditCardNumber { get; set; }
		public string currency { get; set; }
		public string cvv { get; set; }
		public string delete { get; set; }
		public string deposit { get; set; }
		public string depositAmount { get; set; }
		public string depositFunds { get; set; }
		public string doubleup { get; set; }
		public string email { get; set; }
		/// <summary>
		/// These share their names with two downloadApp terms, but the groups are separate objects,
		/// so the two texts may differ.
		/// </summary>
		public string errorCheckInternetConnection { get; set; }
		/// <summary>
		/// The sell model shows this when a price request fails and its error text is empty.
		/// </summary>
		public string errorNetworkError { get; set; }
		public string errorOperationFailed { get; set; }
		public string expiration { get; set; }
		public string expiredPositions { get; set; }
		public string expiry { get; set; }
		public string expiryDate { get; set; }
		public string expiryRate { get; set; }
		public string expiryTime { get; set; }
		public string firstName { get; set; }
		public string forgotPassword { get; set; }
		public string idNumber { get; set; }
		public string invalidEmail { get; set; }
		public string invalidPassword { get; set; }
		public string investment { get; set; }
		public string lastName { get; set; }
		public string login { get; set; }
		public string longTerm { get; set; }
		public string missingCVV { get; set; }
		public string missingFields { get; set; }
		public string newAccount { get; set; }
		public string newPassword { get; set; }
		public string next { get; set; }
		public string ok { get; set; }
		public string openAccount { get; set; }
		public string openPositions { get; set; }
		public string optionSaleEnd { get; set; }
		public string pairs { get; set; }
		public string password { get; set; }
		public string payout { get; set; }
		public string personalDetails { get; set; }
		public string phoneAreaPlaceholder { get; set; }
		public string phoneNumberPlaceholder { get; set; }
		public string phoneNumberTitle { get; set; }
		public string phonePrefixPlaceholder { get; set; }
		public string pleaseEnterCaptchaCode { get; set; }
		public string pleaseFillAllTheFields { get; set; }
		public string pleaseFinishRegulationProcess { get; set; }
		public string positionId { get; set; }
		public string postalCode { get; set; }
		public string potentialPayout { get; set; }
		/// <summary>
		/// Shown in the sell and rollover dialogs' processing mode while a price, sale or rollover
		/// request is running.
		/// </summary>
		public string processing { get; set; }
		public string protectedAmount { get; set; }
		public string put { get; set; }
		public string rate { get; set; }
		public string reload { get; set; }
		public string repeatNewPassword { get; set; }
		public string repeatPasswordMessage { get; set; }
		public string rollover { get; set; }
		public string sell { get; set; }
		public string sixtySec { get; set; }
		public string strikeRate { get; set; }
		public string successfulOperation { get; set; }
		public string time { get; set; }
		public string typeOfCreditCard { get; set; }
		public string update { get; set; }
		public string withdrawalRequest { get; set; }
	}
}
