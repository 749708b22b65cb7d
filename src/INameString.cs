namespace AssemblyCSharp
{
	/// <summary>
	/// An item that shows itself in a list or combo by a display name.
	/// </summary>
	public interface INameString
	{
		string GetName();
	}
}
