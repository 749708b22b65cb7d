namespace AssemblyCSharp
{
	/// <summary>
	/// The side a player takes: Call expects the rate to rise, Put to fall.
	/// </summary>
	public enum GamePositionDirection
	{
		Call = 0,
		Put = 1
	}
}
