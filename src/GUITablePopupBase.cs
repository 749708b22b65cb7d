namespace AssemblyCSharp
{
	/// <summary>
	/// A popup window whose content is a vertical list of rows (ListPanel). The derived class adds
	/// its rows in AddChildren, which this constructor calls, so the derived constructor body can
	/// already use them.
	/// </summary>
	public abstract class GUITablePopupBase : GUIWindow
	{
		public GUITablePopupBase(PrivotiaApplicationBase app, string layoutName, GUIPopupInfo info, bool top)
			: base(app, layoutName, layoutName)
		{
			ListPanel = new GUIListPanel(app, "Fill");
			AddChild(ListPanel);
			MakePopup(info, top);
			AddChildren();
		}

		public GUIListPanel ListPanel { get; private set; }

		/// <summary>
		/// Builds the popup's rows into ListPanel; runs from the base constructor.
		/// </summary>
		protected abstract void AddChildren();
	}
}
