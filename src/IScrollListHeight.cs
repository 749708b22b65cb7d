namespace AssemblyCSharp
{
	/// <summary>
	/// A scroll list row that works out its own height for the list's width, instead of keeping the
	/// aspect ratio of its design size.
	/// </summary>
	public interface IScrollListHeight
	{
		float GetHeight(float width);
	}
}
