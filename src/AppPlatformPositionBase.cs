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
		/// The position id as the server knows it.
		/// </summary>
		public long? id
		{
			get; private set;
		}

		/// <summary>
		/// The rate the position was taken at, as the reply gives it.
		/// </summary>
		public decimal? rate
		{
			get; private set;
		}

		/// <summary>
		/// The position id as the server knows it, as text; empty when the reply had no id.
		/// </summary>
		public string GetId()
		{
			if (!id.HasValue)
			{
				return string.Empty;
			}
			return id.Value.ToString();
		}

		/// <summary>
		/// True when the reply carried every field the position is shown and settled with.
		/// </summary>
		public abstract bool IsValid();

		/// <summary>
		/// The rate the position was taken at.
		/// </summary>
		public decimal GetRate()
		{
			return rate.GetValueOrDefault();
		}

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
