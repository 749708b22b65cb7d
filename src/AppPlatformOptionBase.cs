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
		/// The option id as the server knows it.
		/// </summary>
		public long? id
		{
			get; private set;
		}

		/// <summary>
		/// The asset the option is on.
		/// </summary>
		public int? assetId
		{
			get; private set;
		}

		/// <summary>
		/// The option id as the server knows it, as text; empty when the reply had no id.
		/// </summary>
		public string GetId()
		{
			if (!id.HasValue)
			{
				return string.Empty;
			}
			return id.Value.ToString();
		}
	}
}
