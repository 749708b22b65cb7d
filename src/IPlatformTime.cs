using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// The platform's clock: server UTC, the server's local time and zone name, and date formatting
	/// in the server's zone.
	/// </summary>
	public interface IPlatformTime
	{
		DateTime UtcNow { get; }

		DateTime Now { get; }

		string TimeZone { get; }

		string FormatDateTime(DateTime time, string format);
	}
}
