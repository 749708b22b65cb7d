namespace AssemblyCSharp
{
	/// <summary>
	/// A form row with a text field; its validator is given by the form.
	/// </summary>
	public class GUIFormInputErrorField : GUIFormInputError<GUIField>
	{
		public GUIFormInputErrorField(PrivotiaApplicationBase app, string name) : base(app, name)
		{
		}

		protected override GUIField CreateDataInput(PrivotiaApplicationBase app)
		{
			GUIField field = new GUIField(app, string.Empty, app.Resources.DefaultFont);
			field.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name;
			field.ErrorBackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Field_Highlighted.Name;
			return field;
		}

		protected override void SetInputFont(GameFontInfo font)
		{
			DataInput.SetFontInfo(font);
		}
	}
}
