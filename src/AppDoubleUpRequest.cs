namespace AssemblyCSharp
{
	/// <summary>
	/// Request to double up an open position: the position in, an error text out (null on
	/// success).
	/// </summary>
	public class AppDoubleUpRequest
	{
		public AppDoubleUpRequest(AppPlatformPositionBase position)
		{
			Position = position;
		}

		public AppPlatformPositionBase Position
		{
			get; private set;
		}

		public string Errors
		{
			get; set;
		}
	}
}
