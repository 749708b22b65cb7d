using System;

namespace AssemblyCSharp
{
	/// <summary>
	/// A reply kept by the connection: after GetExpiryTime it should be fetched again, after
	/// GetInvalidTime it must not be used any more. The request flag stops duplicate fetches.
	/// </summary>
	public interface ICacheItem
	{
		DateTime GetExpiryTime();

		DateTime GetInvalidTime();

		void SetRequestInProgress(bool value);

		bool IsRequestInProgress();
	}
}
