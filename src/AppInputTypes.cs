namespace AssemblyCSharp
{
	/// <summary>
	/// Input kinds a field validator checks its text as; ValidationObject uses the same numbering.
	/// Numbers without a rule (Phone, and 6 personal id, 15 city, 16 address, 17 postal code) only
	/// require non-empty text.
	/// </summary>
	public static class AppInputTypes
	{
		public const int Email = 0;

		public const int FirstName = 1;

		public const int LastName = 2;

		public const int MemberZone = 3;

		/// <summary>
		/// A telephone number (or one of its parts).
		/// </summary>
		public const int Phone = 5;

		/// <summary>
		/// A password being chosen: at least 6 characters.
		/// </summary>
		public const int NewPasswordInput = 4;

		/// <summary>
		/// An existing password: any non-empty text.
		/// </summary>
		public const int PasswordInput = 7;

		/// <summary>
		/// Must equal the password it repeats (the form keeps that password as the only valid
		/// text).
		/// </summary>
		public const int RepeatPasswordInput = 8;

		/// <summary>
		/// Digits only (the captcha).
		/// </summary>
		public const int FigureInput = 9;

		/// <summary>
		/// A deposit amount: digits only.
		/// </summary>
		public const int DepositNumInput = 10;

		public const int CVV = 11;

		/// <summary>
		/// The login name: an e-mail, or a customer id when the configuration logs in by id.
		/// </summary>
		public const int LoginInput = 18;
	}
}
