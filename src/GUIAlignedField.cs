namespace AssemblyCSharp
{
	/// <summary>
	/// A caption on the left and a text field on the right (a details form row); SetError shows an
	/// error term under the field, an empty term removes it, and the field's frame shows the error.
	/// </summary>
	public class GUIAlignedField : GUIAlignedInputBase<GUIField>
	{
		public GUIAlignedField(PrivotiaApplicationBase app, string name, string captionTerm)
			: base(app, name, captionTerm, new GUIField(app, string.Empty, app.Resources.PersonalDetailsLabelFont))
		{
			InnerComponent.BackgroundDrawableName = app.Resources.SpriteSheetCommon.Unity_Image_FieldBG.Name;
		}

		protected override void OnErrorShown(bool shown)
		{
			InnerComponent.HasError = shown;
		}
	}
}
