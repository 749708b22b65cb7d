using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// Cache attributes the server sends with a cached reply: after expirySeconds the reply should
	/// be fetched again, after invalidSeconds it must not be used at all. Both count from the moment
	/// the reply was parsed; a missing value means never.
	/// </summary>
	public class AppPlatformAttributesObject : IJsonParsable
	{
		private DateTime mReceived;

		public AppPlatformAttributesObject()
		{
			mReceived = DateTime.UtcNow;
		}

		public int? expirySeconds
		{
			get; private set;
		}

		public int? invalidSeconds
		{
			get; private set;
		}

		public DateTime GetExpiryTime()
		{
			return After(expirySeconds);
		}

		public DateTime GetInvalidTime()
		{
			return After(invalidSeconds);
		}

		private DateTime After(int? seconds)
		{
			if (!seconds.HasValue)
			{
				return DateTime.MaxValue;
			}
			return mReceived.AddSeconds(Math.Max(0, seconds.Value));
		}
	}
}
