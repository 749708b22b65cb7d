using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks a card's expiry on every selection: a year and a month must be chosen (month index 0
	/// is January, the year item's tag is its number) and the month must not be over; a card
	/// expiring this month is still valid. Shows the missing fields term in the error label.
	/// </summary>
	public class GUICardExpirationInputValidator : GUIComboValidatorBase
	{
		private GUICombobox mYear;
		private GUICombobox mMonth;

		public GUICardExpirationInputValidator(PrivotiaApplicationBase app, GUICombobox year, GUICombobox month, GUILabel error) : base(app, error, year, month)
		{
			mYear = year;
			mMonth = month;
		}

		protected override string Validate()
		{
			int year;
			if (mMonth.SelectedIndex == -1 || mYear.SelectedTag == null || !int.TryParse(mYear.SelectedTag.ToString(), out year))
			{
				return App.NativeTerms.mobileApps.missingFields;
			}
			DateTime now = DateTime.Now;
			int month = mMonth.SelectedIndex + 1;
			if (year < now.Year || (year == now.Year && month < now.Month))
			{
				return App.NativeTerms.mobileApps.missingFields;
			}
			return null;
		}
	}
}
