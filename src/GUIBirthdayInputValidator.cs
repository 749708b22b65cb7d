using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks a birthday given by three combo boxes on every selection: day, month and year must be
	/// chosen and make a real date (31 April does not) that is not in the future. The day and year
	/// items' tags are their numbers, the month is its index (0 is January). Shows the missing
	/// fields term in the error label. The age limit is the form's own check.
	/// </summary>
	public class GUIBirthdayInputValidator : GUIComboValidatorBase
	{
		private GUICombobox mDay;
		private GUICombobox mMonth;
		private GUICombobox mYear;

		public GUIBirthdayInputValidator(PrivotiaApplicationBase app, GUICombobox day, GUICombobox month, GUICombobox year, GUILabel error, int inputType)
			: base(app, error, day, month, year)
		{
			mDay = day;
			mMonth = month;
			mYear = year;
		}

		/// <summary>
		/// The date the three combo boxes give, or null when one is not chosen or it is no date.
		/// </summary>
		internal static DateTime? GetDate(GUICombobox day, GUICombobox month, GUICombobox year)
		{
			int d;
			int y;
			if (month.SelectedIndex == -1
			    || day.SelectedTag == null || !int.TryParse(day.SelectedTag.ToString(), out d)
			    || year.SelectedTag == null || !int.TryParse(year.SelectedTag.ToString(), out y))
			{
				return null;
			}
			int m = month.SelectedIndex + 1;
			if (y < 1 || y > 9999 || d < 1 || d > DateTime.DaysInMonth(y, m))
			{
				return null;
			}
			return new DateTime(y, m, d);
		}

		protected override string Validate()
		{
			DateTime? date = GetDate(mDay, mMonth, mYear);
			if (date == null || date.Value > DateTime.Today)
			{
				return App.NativeTerms.mobileApps.missingFields;
			}
			return null;
		}
	}
}
