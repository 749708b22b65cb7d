namespace AssemblyCSharp
{
	/// <summary>
	/// A layout panel with a background image as its first child (drawn below the others). The
	/// background fills the panel, or the layout element named by fillName.
	/// </summary>
	public class GUIBackgroundLayoutPanel : GUILayoutPanel
	{
		protected GUIBackgroundLayoutPanel()
		{
		}

		public GUIBackgroundLayoutPanel(PrivotiaApplicationBase app, string name, string layoutName, string backgroundDrawable)
			: this(app, name, layoutName, backgroundDrawable, true, true, null)
		{
		}

		public GUIBackgroundLayoutPanel(PrivotiaApplicationBase app, string name, string layoutName, string backgroundDrawable, bool horizontalStretch, bool verticalStretch)
			: this(app, name, layoutName, backgroundDrawable, horizontalStretch, verticalStretch, null)
		{
		}

		public GUIBackgroundLayoutPanel(PrivotiaApplicationBase app, string name, string layoutName, string backgroundDrawable, bool horizontalStretch, bool verticalStretch, string fillName)
			: base(app, name, layoutName)
		{
			Background = new GUIImage(app, string.IsNullOrEmpty(fillName) ? FillName : fillName, backgroundDrawable);
			Background.HorizontalStretch = horizontalStretch;
			Background.VerticalStretch = verticalStretch;
			AddChild(Background);
		}

		public GUIImage Background { get; private set; }
	}
}
