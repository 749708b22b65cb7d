using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Password change. The reply sets Message, and Errors (an object of post field name to
	/// messages: "oldPassword", "password", "repeatPassword"); Errors stays null on success.
	/// </summary>
	public class AppChangePasswordRequestData : AppFormRequestData
	{
		public AppChangePasswordRequestData(string oldPassword, string newPassword, string repeatPassword)
		{
			OldPassword = oldPassword;
			NewPassword = newPassword;
			RepeatPassword = repeatPassword;
		}

		public string OldPassword { get; private set; }

		public string NewPassword { get; private set; }

		public string RepeatPassword { get; private set; }

		public override IDictionary<string, string> GetPostFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			fields["oldPassword"] = OldPassword ?? string.Empty;
			fields["password"] = NewPassword ?? string.Empty;
			fields["repeatPassword"] = RepeatPassword ?? string.Empty;
			return fields;
		}
	}
}
