using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Checks that a combo box has a selection, again on every selection, and shows the missing
	/// fields term in the error label and the error background on the combo while it has none.
	/// With valids set, the selected item's text must also be one of them.
	/// </summary>
	public class GUIComboboxValidator : IInputValidator
	{
		private PrivotiaApplicationBase mApp;
		private GUICombobox mCombo;
		private GUILabel mError;
		private string mNormalDrawable;
		private string mErrorDrawable;
		private IEnumerable<INameString> mValids;

		public GUIComboboxValidator(PrivotiaApplicationBase app, GUICombobox combo, GUILabel error)
		{
			mApp = app;
			mCombo = combo;
			mError = error;
			combo.ItemSelected += ItemSelected;
		}

		public void Apply()
		{
			Show(Validate());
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
			if (mCombo.SelectedIndex == -1)
			{
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			if (mValids != null)
			{
				string text = mCombo.InnerItem.Selected.Text;
				foreach (INameString name in mValids)
				{
					if (name.GetName() == text)
					{
						return null;
					}
				}
				return mApp.NativeTerms.mobileApps.missingFields;
			}
			return null;
		}

		private void Show(string error)
		{
			if (error == null)
			{
				mError.Text = string.Empty;
				if (mNormalDrawable != null)
				{
					mCombo.InnerItem.mBackground.DrawableName = mNormalDrawable;
				}
			}
			else
			{
				mError.SetResourceText(error);
				if (mErrorDrawable != null)
				{
					mCombo.InnerItem.mBackground.DrawableName = mErrorDrawable;
				}
			}
		}
	}
}
