using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// An open position of any product. GameId is not part of the reply: the game logic that files
	/// the position sets it.
	/// </summary>
	public abstract class AppPlatformPositionBase : AppPositionResultBase, ISimplePosition
	{
		private static readonly DateTime mUnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		protected AppPlatformPositionBase()
		{
		}

		public string GameId
		{
			get;
			set;
		}

		/// <summary>
		/// The position id as the server knows it, as text; empty when the reply had no id.
		/// </summary>
		public abstract string GetId();

		/// <summary>
		/// True when the reply carried every field the position is shown and settled with.
		/// </summary>
		public abstract bool IsValid();

		/// <summary>
		/// The rate the position was taken at.
		/// </summary>
		public abstract decimal GetRate();

		/// <summary>
		/// The UTC time the position was taken.
		/// </summary>
		public abstract DateTime GetTakenTime();

		/// <summary>
		/// Unix time in seconds to a UTC DateTime.
		/// </summary>
		protected static DateTime FromUnixSeconds(long seconds)
		{
			return mUnixEpoch.AddSeconds(seconds);
		}
	}
}
