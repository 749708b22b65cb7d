namespace AssemblyCSharp
{
	/// <summary>
	/// A clickable control that also shows a toggled (selected) state.
	/// </summary>
	public interface IGUIToogleClickable
	{
		bool IsToggled { get; }

		void Toogle(bool toggled);
	}
}
