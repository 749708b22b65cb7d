namespace AssemblyCSharp
{
	/// <summary>
	/// What the double-up dialog is opened with: the open position, its side, and the rate at the
	/// moment the user asked, against which the game decides whether doubling is allowed.
	/// </summary>
	public class DoubleUpDialogData
	{
		public DoubleUpDialogData(AppPlatformPositionBase position, GamePositionDirection direction, decimal currentRate)
		{
			Position = position;
			Direction = direction;
			CurrentRate = currentRate;
		}

		public AppPlatformPositionBase Position
		{
			get; private set;
		}

		public GamePositionDirection Direction
		{
			get; private set;
		}

		public decimal CurrentRate
		{
			get; private set;
		}
	}
}
