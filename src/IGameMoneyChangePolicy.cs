namespace AssemblyCSharp
{
	/// <summary>
	/// Rules for the investment amount of one game: the amount shown, and what the user may enter.
	/// </summary>
	public interface IGameMoneyChangePolicy
	{
		/// <summary>
		/// The amount currently chosen.
		/// </summary>
		decimal GetValue();

		/// <summary>
		/// Takes the amount the user entered and returns the amount kept, brought inside the
		/// policy's limits.
		/// </summary>
		decimal SetValue(decimal value);

		/// <summary>
		/// True when the amount lies inside the policy's limits.
		/// </summary>
		bool IsValid(decimal value);
	}
}
