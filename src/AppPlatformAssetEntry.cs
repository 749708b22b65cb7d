/*
 * Pairs one asset's data with its trading times. Both references are stored as given, so the
 * sequence is not copied and is enumerated again on each use.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
    public class AppPlatformAssetEntry
    {
        public AppPlatformAssetEntry(AppPlatformAssetData data, IEnumerable<AppPlatformTradingTime> time)
        {
            AssetData = data;
            TradingTime = time;
        }

        public AppPlatformAssetData AssetData
        {
            get; private set;
        }

        public IEnumerable<AppPlatformTradingTime> TradingTime
        {
            get; private set;
        }
    }
}
