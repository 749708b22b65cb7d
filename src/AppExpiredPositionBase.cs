namespace AssemblyCSharp
{
	/// <summary>
	/// A settled position of any product. GameId is set by the game logic that filters it.
	/// </summary>
	public abstract class AppExpiredPositionBase : IJsonParsable
	{
		protected AppExpiredPositionBase()
		{
		}

		public string GameId
		{
			get;
			set;
		}

		/// <summary>
		/// True when the record holds everything the expired list shows.
		/// </summary>
		public abstract bool IsValid();
	}
}
