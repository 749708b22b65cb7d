namespace AssemblyCSharp
{
	/// <summary>
	/// Marks a component built to be a row of a GUIScrollList (such as a collapsible detail row),
	/// rather than a panel that is also placed elsewhere.
	/// </summary>
	public interface IScrollListItem
	{
	}
}
