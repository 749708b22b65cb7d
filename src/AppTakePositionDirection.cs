namespace AssemblyCSharp
{
	/// <summary>
	/// The side of a trade being confirmed, as the confirmation and the click report read it:
	/// Call is 0, every other value means put.
	/// </summary>
	public enum AppTakePositionDirection
	{
		Call = 0,
		Put = 1
	}
}
