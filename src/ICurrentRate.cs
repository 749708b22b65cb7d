namespace AssemblyCSharp
{
	/// <summary>
	/// A source of the latest streamed rate; null until the first rate arrives.
	/// </summary>
	public interface ICurrentRate
	{
		decimal? CurrentRate
		{
			get;
		}
	}
}
