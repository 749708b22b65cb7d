namespace AssemblyCSharp
{
	/// <summary>
	/// Switches for the optional, noisy parts of the log.
	/// </summary>
	public static class LogManager
	{
		/// <summary>
		/// When set, the streamer logs every message, subscription and reply latency. Off by
		/// default.
		/// </summary>
		public static bool ShouldLogStreamer { get; set; }
	}
}
