namespace AssemblyCSharp
{
	/// <summary>
	/// A caption on the left and a combo box on the right (a details form row); SetError shows an
	/// error term under the combo box, an empty term removes it.
	/// </summary>
	public class GUIAlignedCombobox : GUIAlignedInputBase<GUICombobox>
	{
		public GUIAlignedCombobox(PrivotiaApplicationBase app, string name, string captionTerm)
			: base(app, name, captionTerm, GUICombobox.CreateDefaultWhite(app, string.Empty))
		{
		}
	}
}
