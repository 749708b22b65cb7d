/*
 * Data classes for expired-rate records read through IJsonParsable. Each record's fields are
 * nullable, so a missing JSON field stays null instead of turning into zero or false.
 * AppExpiredRatesObject wraps an array of these records and takes its cache expiry handling from
 * CacheItemBase.
 */
using System;

namespace AssemblyCSharp
{
    public class AppExpiredRatesInnerObject : IJsonParsable
    {
        /// <summary>
        /// True only when all 22 fields have a value. A false or zero value still passes, for
        /// example isActive false, but a field that is absent makes the whole record invalid.
        /// </summary>
        public bool IsValid()
        {
            return startDateFormatted != null
            && endDateFormatted != null
            && isActive.HasValue
            && hasEnded.HasValue
            && id.HasValue
            && ownedBy != null
            && startDate.HasValue
            && endDate.HasValue
            && profit.HasValue
            && loss.HasValue
            && color != null
            && suspended.HasValue
            && lastPositionTime != null
            && noPositionTime != null
            && pricePer != null
            && noRolloverTime != null
            && maxBuyOutTime != null
            && optionType != null
            && endRate.HasValue
            && tailDigits.HasValue
            && assetName != null
            && assetId.HasValue;
        }

        public string startDateFormatted
        {
            get; private set;
        }
        public string endDateFormatted
        {
            get; private set;
        }
        public bool? isActive
        {
            get; private set;
        }
        public bool? hasEnded
        {
            get; private set;
        }
        public long? id
        {
            get; private set;
        }
        public string ownedBy
        {
            get; private set;
        }
        public DateTime? startDate
        {
            get; private set;
        }
        public DateTime? endDate
        {
            get; private set;
        }
        public int? profit
        {
            get; private set;
        }
        public int? loss
        {
            get; private set;
        }
        public string color
        {
            get; private set;
        }
        public bool? suspended
        {
            get; private set;
        }
        public string lastPositionTime
        {
            get; private set;
        }
        public string noPositionTime
        {
            get; private set;
        }
        public string pricePer
        {
            get; private set;
        }
        public string noRolloverTime
        {
            get; private set;
        }
        public string maxBuyOutTime
        {
            get; private set;
        }
        public string optionType
        {
            get; private set;
        }
        public decimal? endRate
        {
            get; private set;
        }
        public int? tailDigits
        {
            get; private set;
        }
        public string assetName
        {
            get; private set;
        }
        public int? assetId
        {
            get; private set;
        }
    }


    /// <summary>
    /// InnerData stays null when nothing fills it, and the records in it are not checked here.
    /// Callers need IsValid on each entry.
    /// </summary>
    public class AppExpiredRatesObject : CacheItemBase, IJsonInnerParsable
    {
        public AppExpiredRatesObject()
        {

        }

        /// <summary>
        /// Null-check before use; each record also needs IsValid.
        /// </summary>
        public AppExpiredRatesInnerObject[] InnerData
        {
            get; private set;
        }
    }
}
