namespace AssemblyCSharp
{
	/// <summary>
	/// A popup window whose content is one panel laid out by its own layout: Layout fills the
	/// window, and the derived class adds its children to it in AddChildren, which this
	/// constructor calls.
	/// </summary>
	public abstract class GUIPopupBase : GUIWindow
	{
		public GUIPopupBase(PrivotiaApplicationBase app, string layoutName, GUIPopupInfo info)
			: this(app, layoutName, layoutName, info, false)
		{
		}

		public GUIPopupBase(PrivotiaApplicationBase app, string name, string layoutName, GUIPopupInfo info, bool top)
			: base(app, name, layoutName)
		{
			Layout = new GUILayoutPanel(app, "Fill", layoutName);
			AddChild(Layout);
			MakePopup(info, top);
			AddChildren();
		}

		public GUILayoutPanel Layout { get; private set; }

		/// <summary>
		/// Builds the popup's content into Layout; runs from the base constructor.
		/// </summary>
		public abstract void AddChildren();
	}
}
