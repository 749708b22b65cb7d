using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	/// <summary>
	/// Measures how long the streamer takes to send the first rate of an asset after it was
	/// subscribed. The latency is written to the log when streamer logging is on.
	/// </summary>
	public static class TimeMeasurement
	{
		private static readonly object mLock = new object();
		private static Dictionary<string, long> mStreamingStart = new Dictionary<string, long>();

		/// <summary>
		/// Remembers when the asset was subscribed (UTC ticks); a later subscription restarts the
		/// measurement.
		/// </summary>
		public static void AddAssetToStreamingDictionary(string id, long ticks)
		{
			lock (mLock)
			{
				mStreamingStart[id] = ticks;
			}
		}

		public static void RemoveAssetFromStreamingDictionary(string id)
		{
			lock (mLock)
			{
				mStreamingStart.Remove(id);
			}
		}

		/// <summary>
		/// A message for the asset arrived: the first one after the subscription ends the
		/// measurement; later ones are not measured.
		/// </summary>
		public static void StreamerMessaged(string id)
		{
			long start;
			lock (mLock)
			{
				if (id == null || !mStreamingStart.TryGetValue(id, out start))
				{
					return;
				}
				mStreamingStart.Remove(id);
			}
			if (LogManager.ShouldLogStreamer)
			{
				TimeSpan elapsed = TimeSpan.FromTicks(DateTime.UtcNow.Ticks - start);
				GameLogger.DebugLog("streamer first rate of " + id + " after ms", (long)elapsed.TotalMilliseconds);
			}
		}
	}
}
