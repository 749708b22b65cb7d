namespace AssemblyCSharp
{
	/// <summary>
	/// A text row of a combo box whose header shows another text while the row is the selection
	/// (an expiry listed as "14:30" and shown chosen as "Today 14:30").
	/// </summary>
	public class GUIOptionListItem : GUILabel
	{
		public GUIOptionListItem(PrivotiaApplicationBase app, string text, string selectedText, GameFontInfo font)
			: base(app, string.Empty, text, font)
		{
			SelectedText = selectedText;
		}

		/// <summary>
		/// The header's text while the row is selected.
		/// </summary>
		public string SelectedText { get; private set; }
	}
}
