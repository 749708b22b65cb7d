namespace AssemblyCSharp
{
	/// <summary>
	/// A scroll list row that starts collapsed (takes no space) and opens or closes through
	/// GUIScrollList.ToogleCollapse. CollapseStart runs when the change begins and returns how many
	/// seconds the list waits before it finishes the change and calls CollapseEnd.
	/// </summary>
	public interface IScrollListCollapseable
	{
		float CollapseStart(bool open);

		void CollapseEnd(bool open);

		object CollapseData { get; set; }
	}
}
