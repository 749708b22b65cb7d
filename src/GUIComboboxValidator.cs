namespace AssemblyCSharp
{
	/// <summary>
	/// Checks that a combo box has a selection and shows the missing fields term while it has
	/// none. With valids set, the selected item's text must also be one of them.
	/// </summary>
	public class GUIComboboxValidator : GUIComboValidatorBase
	{
		private GUICombobox mCombo;

		public GUIComboboxValidator(PrivotiaApplicationBase app, GUICombobox combo, GUILabel error) : base(app, error, combo)
		{
			mCombo = combo;
		}

		protected override string Validate()
		{
			if (mCombo.SelectedIndex == -1 || (Valids != null && !IsAllowed(mCombo.InnerItem.Selected.Text)))
			{
				return App.NativeTerms.mobileApps.missingFields;
			}
			return null;
		}
	}
}
