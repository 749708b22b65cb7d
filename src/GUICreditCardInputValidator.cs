using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks a card number and its CVV on every edit of either: the number must be 12 to 19 digits
	/// passing the Luhn check digit, the CVV 3 or 4 digits. The number's error wins. Raises
	/// ErrorRaised (with ErrorEventArgs carrying the term) or ErrorCleard, and shows the term in the
	/// error label. Numbers listed in valids (SetValids) pass as they are.
	/// </summary>
	public class GUICreditCardInputValidator : IInputValidator
	{
		private PrivotiaApplicationBase mApp;
		private GUIField mCardNumber;
		private GUIField mCVV;
		private GUILabel mError;
		private IEnumerable<INameString> mValids;

		public GUICreditCardInputValidator(PrivotiaApplicationBase app, GUIField cardNumber, GUIField cvv, GUILabel error)
		{
			mApp = app;
			mCardNumber = cardNumber;
			mCVV = cvv;
			mError = error;
			cardNumber.TextChanged += InputChanged;
			cvv.TextChanged += InputChanged;
		}

		public event EventHandler ErrorRaised;

		public event EventHandler ErrorCleard;

		public void Apply()
		{
			InputChanged(this, EventArgs.Empty);
		}

		public bool IsValid()
		{
			return Validate() == null;
		}

		public void SetDrawableNames(string normal, string error)
		{
			mCardNumber.BackgroundDrawableName = normal;
			mCardNumber.ErrorBackgroundDrawableName = error;
			mCVV.BackgroundDrawableName = normal;
			mCVV.ErrorBackgroundDrawableName = error;
		}

		public void SetValids(object valids)
		{
			mValids = (IEnumerable<INameString>)valids;
		}

		private void InputChanged(object sender, EventArgs e)
		{
			string error = Validate();
			if (error == null)
			{
				mCardNumber.HasError = false;
				mCVV.HasError = false;
				mError.Text = string.Empty;
				if (ErrorCleard != null)
				{
					ErrorCleard(this, EventArgs.Empty);
				}
			}
			else
			{
				mError.SetResourceText(error);
				if (ErrorRaised != null)
				{
					ErrorRaised(this, new ErrorEventArgs(error));
				}
			}
		}

		private string Validate()
		{
			string number = mCardNumber.Text == null ? string.Empty : mCardNumber.Text.Replace(" ", string.Empty).Replace("-", string.Empty);
			if (!IsListed(number) && !IsCardNumber(number))
			{
				mCardNumber.HasError = true;
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			mCardNumber.HasError = false;
			string cvv = mCVV.Text == null ? string.Empty : mCVV.Text.Trim();
			if (cvv.Length < 3 || cvv.Length > 4 || !IsDigits(cvv))
			{
				mCVV.HasError = true;
				return mApp.NativeTerms.mobileApps.missingCVV;
			}
			mCVV.HasError = false;
			return null;
		}

		private bool IsListed(string number)
		{
			if (mValids == null)
			{
				return false;
			}
			foreach (INameString name in mValids)
			{
				if (name.GetName() == number)
				{
					return true;
				}
			}
			return false;
		}

		private static bool IsDigits(string text)
		{
			foreach (char c in text)
			{
				if (c < '0' || c > '9')
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Luhn: from the right, every second digit is doubled (minus 9 past 9) and the sum must
		/// end in 0; 4111111111111111 passes, 4111111111111112 does not.
		/// </summary>
		private static bool IsCardNumber(string number)
		{
			if (number.Length < 12 || number.Length > 19 || !IsDigits(number))
			{
				return false;
			}
			int sum = 0;
			bool doubleIt = false;
			for (int i = number.Length - 1; i >= 0; i--)
			{
				int digit = number[i] - '0';
				if (doubleIt)
				{
					digit *= 2;
					if (digit > 9)
					{
						digit -= 9;
					}
				}
				sum += digit;
				doubleIt = !doubleIt;
			}
			return sum % 10 == 0;
		}
	}
}
