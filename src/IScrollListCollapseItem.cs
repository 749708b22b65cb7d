namespace AssemblyCSharp
{
	/// <summary>
	/// A scroll list row that owns a collapsible detail row: CollapseIndex is the list index of that
	/// row, or -1 when it has none.
	/// </summary>
	public interface IScrollListCollapseItem
	{
		int CollapseIndex { get; }
	}
}
