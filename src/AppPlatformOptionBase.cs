namespace AssemblyCSharp
{
	/// <summary>
	/// A tradable option or rule of any product. GameId is set by the game logic that lists it,
	/// not by the reply.
	/// </summary>
	public abstract class AppPlatformOptionBase : IJsonParsable
	{
		protected AppPlatformOptionBase()
		{
		}

		public string GameId
		{
			get;
			set;
		}

		/// <summary>
		/// The option id as the server knows it, as text; empty when the reply had no id.
		/// </summary>
		public abstract string GetId();
	}
}
