namespace AssemblyCSharp
{
	/// <summary>
	/// One entry of a GUIMultiSelect: its id, and the component the bar shows for it (a clickable,
	/// toggling control: a tab, a text button).
	/// </summary>
	public interface IGUIMultiSelectItem
	{
		string Id { get; }

		GUIComponent CreateComponent(PrivotiaApplicationBase app);
	}
}
