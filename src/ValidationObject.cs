namespace AssemblyCSharp
{
	/// <summary>
	/// The input kinds of the new-account form, in AppInputTypes' numbering: a new account's
	/// password is a password being chosen (at least 6 characters) and the captcha is digits only.
	/// </summary>
	public static class ValidationObject
	{
		public const int Email = AppInputTypes.Email;

		public const int FirstName = AppInputTypes.FirstName;

		public const int LastName = AppInputTypes.LastName;

		/// <summary>
		/// The personal id number, as the new-card form passes it (6).
		/// </summary>
		public const int Id = 6;

		public const int Password = AppInputTypes.NewPasswordInput;

		public const int RepeatPassword = AppInputTypes.RepeatPasswordInput;

		public const int Captcha = AppInputTypes.FigureInput;

		/// <summary>
		/// The birthday's day, month and year (checked by the birthday validator).
		/// </summary>
		public const int DateOfBirth = 12;
	}
}
