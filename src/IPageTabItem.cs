namespace AssemblyCSharp
{
	/// <summary>
	/// A page of the main screen's menu: CanEnter says whether it may open now, Enter and Exit run
	/// when it is shown and hidden.
	/// </summary>
	public interface IPageTabItem
	{
		bool CanEnter();

		void Enter();

		void Exit();
	}
}
