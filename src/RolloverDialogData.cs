namespace AssemblyCSharp
{
	/// <summary>
	/// What the rollover dialog is opened with: the open position and its side.
	/// </summary>
	public class RolloverDialogData
	{
		public RolloverDialogData(AppPlatformPositionBase position, GamePositionDirection direction)
		{
			Position = position;
			Direction = direction;
		}

		public AppPlatformPositionBase Position
		{
			get; private set;
		}

		public GamePositionDirection Direction
		{
			get; private set;
		}
	}
}
