using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks a card's expiry on every selection: a year and a month must be chosen (month index 0
	/// is January, the year item's tag is its number) and the month must not be over; a card
	/// expiring this month is still valid. Shows the missing fields term in the error label.
	/// </summary>
	public class GUICardExpirationInputValidator : IInputValidator
	{
		private PrivotiaApplicationBase mApp;
		private GUICombobox mYear;
		private GUICombobox mMonth;
		private GUILabel mError;
		private string mNormalDrawable;
		private string mErrorDrawable;
		private IEnumerable<INameString> mValids;

		public GUICardExpirationInputValidator(PrivotiaApplicationBase app, GUICombobox year, GUICombobox month, GUILabel error)
		{
			mApp = app;
			mYear = year;
			mMonth = month;
			mError = error;
			year.ItemSelected += ItemSelected;
			month.ItemSelected += ItemSelected;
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
				mYear.InnerItem.mBackground.DrawableName = drawable;
				mMonth.InnerItem.mBackground.DrawableName = drawable;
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
		/// Years (as text) accepted even when the expiry is over.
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
			int year;
			if (mMonth.SelectedIndex == -1 || mYear.SelectedTag == null || !int.TryParse(mYear.SelectedTag.ToString(), out year))
			{
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			if (mValids != null)
			{
				foreach (INameString name in mValids)
				{
					if (name.GetName() == mYear.SelectedTag.ToString())
					{
						return null;
					}
				}
			}
			DateTime now = DateTime.Now;
			int month = mMonth.SelectedIndex + 1;
			if (year < now.Year || (year == now.Year && month < now.Month))
			{
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			return null;
		}
	}
}
