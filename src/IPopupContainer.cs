namespace AssemblyCSharp
{
	/// <summary>
	/// Owner of a popup controller; a component pops through the first container above it.
	/// </summary>
	public interface IPopupContainer
	{
		GUIPopupController Controller { get; }
	}
}
