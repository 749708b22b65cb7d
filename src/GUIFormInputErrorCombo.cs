namespace AssemblyCSharp
{
	/// <summary>
	/// A form row with a combo box, checked by its own combo box validator (a choice is required).
	/// </summary>
	public class GUIFormInputErrorCombo : GUIFormInputError<GUICombobox>
	{
		public GUIFormInputErrorCombo(PrivotiaApplicationBase app, string name) : base(app, name)
		{
			SetInputValidator(new GUIComboboxValidator(app, DataInput, Error));
		}

		protected override GUICombobox CreateDataInput(PrivotiaApplicationBase app)
		{
			return GUICombobox.CreateDefaultWhite(app, string.Empty);
		}

		protected override void SetInputFont(GameFontInfo font)
		{
			DataInput.InnerItem.Selected.SetFontInfo(font);
		}
	}
}
