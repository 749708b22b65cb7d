using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// What a confirmation shows of a taken position: the rate it was taken at, when, and whether
	/// the reply held a complete position.
	/// </summary>
	public interface ISimplePosition
	{
		decimal GetRate();

		DateTime GetTakenTime();

		bool IsValid();
	}
}
