/*
 * Platform catalogue response parsed through IJsonParsable, with cache expiry from CacheItemBase.
 * The outer object has a nullable validity flag. The inner data lists assets, their trading times,
 * and the option and rule definitions for each product kind.
 */
namespace AssemblyCSharp
{
    public class AppPlatformData : CacheItemBase, IJsonParsable
    {
        public AppPlatformData()
        {
        }

        public bool? isValid
        {
            get; private set;
        }

        public AppPlatformInnerData data
        {
            get; private set;
        }
    }

    public class AppPlatformInnerData : IJsonParsable
    {
        public AppPlatformInnerData()
        {
        }

        public AppPlatformAssetData[] assets
        {
            get;
            private set;
        }

        /// <summary>
        /// Kept in a separate array from assets. AppPlatformAssetEntry is the type that holds one
        /// asset together with its times.
        /// </summary>
        public AppPlatformTradingTime[] assetsTradingTimes
        {
            get;
            private set;
        }

        public AppPlatformBinaryOption[] binaryOptions
        {
            get;
            private set;
        }

        public AppPlatformForexRule[] forexRules
        {
            get;
            private set;
        }

        public AppPlatformldoVirtualOption[] ldoVirtualOptions
        {
            get;
            private set;
        }
        public AppPlatfromOneTouchOption[] oneTouchOptions
        {
            get;
            private set;
        }

        public AppPlatfrom60SecRule[] rulesSixtySeconds
        {
            get;
            private set;
        }

        /// <summary>
        /// Uses the same element type as binaryOptions, unlike the sixty-second rules, which have
        /// their own type.
        /// </summary>
        public AppPlatformBinaryOption[] sixtySecondsOptions
        {
            get;
            private set;
        }
    }
}
