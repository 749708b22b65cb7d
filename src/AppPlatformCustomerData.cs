/*
 * Customer response parsed through IJsonParsable, with cache expiry inherited from CacheItemBase.
 * The outer object carries a nullable validity flag and the inner data. The inner data groups
 * customer records, position arrays for each product kind, and stored credit cards as AppFundData.
 */
namespace AssemblyCSharp
{
    public class AppPlatformCustomerData : CacheItemBase, IJsonParsable
    {
        public AppPlatformCustomerData()
        {
        }

        public bool? isValid
        {
            get; private set;
        }

        public AppPlatformCustomerInnerData data
        {
            get; private set;
        }

        /// <summary>
        /// Returns the first customer record, or null when data, the array, or its contents are
        /// missing. Example: with three customers, only index 0 is returned and the others are
        /// ignored.
        /// </summary>
        public AppPlatfromCustomerSpecificData GetSpeicificData()
        {
            if (data != null && data.customers != null && data.customers.Length > 0)
            {
                return data.customers[0];
            }
            return null;
        }
    }

    public class AppPlatformCustomerInnerData : IJsonParsable
    {
        public AppPlatformCustomerInnerData()
        {
        }

        /// <summary>
        /// Only the first element is read through GetSpeicificData.
        /// </summary>
        public AppPlatfromCustomerSpecificData[] customers
        {
            get;
            private set;
        }

        public AppBinaryPlatformPosition[] binaryPositions
        {
            get;
            private set;
        }

        public AppPlatfromForexPosition[] forexPositions
        {
            get;
            private set;
        }

        public App60SecPositionData[] sixtySecondsPositions
        {
            get;
            private set;
        }

        public AppPlatformldoPositions[] ldoPositions
        {
            get;
            private set;
        }
        public AppOneTouchPlatformPosition[] oneTouchPositions
        {
            get;
            private set;
        }
        public AppFundData[] creditCards
        {
            get;
            private set;
        }
    }
}
