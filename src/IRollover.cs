using System.Collections;

namespace AssemblyCSharp
{
	/// <summary>
	/// A game that can roll an open position over to a later option.
	/// </summary>
	public interface IRollover
	{
		IEnumerable GetAvailableOptions(AppPlatformPositionBase position);

		decimal? GetRolloverAmount(AppPlatformPositionBase position);

		decimal? GetRolloverPayout(AppPlatformPositionBase position);
	}
}
