using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks a birthday given by three combo boxes on every selection: day, month and year must be
	/// chosen and make a real date (31 April does not). The day and year items' tags are their
	/// numbers, the month is its index (0 is January). Shows the missing fields term in the error
	/// label. The age limit is the form's own check.
	/// </summary>
	public class GUIBirthdayInputValidator : IInputValidator
	{
		private PrivotiaApplicationBase mApp;
		private GUICombobox mDay;
		private GUICombobox mMonth;
		private GUICombobox mYear;
		private GUILabel mError;
		private int mInputType;
		private string mNormalDrawable;
		private string mErrorDrawable;
		private IEnumerable<INameString> mValids;

		public GUIBirthdayInputValidator(PrivotiaApplicationBase app, GUICombobox day, GUICombobox month, GUICombobox year, GUILabel error, int inputType)
		{
			mApp = app;
			mDay = day;
			mMonth = month;
			mYear = year;
			mError = error;
			mInputType = inputType;
			day.ItemSelected += ItemSelected;
			month.ItemSelected += ItemSelected;
			year.ItemSelected += ItemSelected;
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

		public void Apply()
		{
			string error = Validate();
			if (error == null)
			{
				mError.Text = string.Empty;
			}
			else
			{
				mError.SetResourceText(error);
			}
			string drawable = error == null ? mNormalDrawable : mErrorDrawable;
			if (drawable != null)
			{
				mDay.InnerItem.mBackground.DrawableName = drawable;
				mMonth.InnerItem.mBackground.DrawableName = drawable;
				mYear.InnerItem.mBackground.DrawableName = drawable;
			}
		}

		public bool IsValid()
		{
			return Validate() == null;
		}

		public void SetDrawableNames(string normal, string error)
		{
			mNormalDrawable = normal;
			mErrorDrawable = error;
		}

		/// <summary>
		/// Dates (as yyyy-MM-dd) that are accepted even when the form has its own limits on them.
		/// </summary>
		public void SetValids(object valids)
		{
			mValids = (IEnumerable<INameString>)valids;
		}

		private void ItemSelected(object sender, GameItemSelectedEventArgs e)
		{
			Apply();
		}

		private string Validate()
		{
			DateTime? date = GetDate(mDay, mMonth, mYear);
			if (date == null)
			{
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			if (mValids != null)
			{
				string text = date.Value.ToString("yyyy-MM-dd");
				foreach (INameString name in mValids)
				{
					if (name.GetName() == text)
					{
						return null;
					}
				}
			}
			// A birthday cannot be in the future.
			if (date.Value > DateTime.Today)
			{
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			return null;
		}
	}
}
