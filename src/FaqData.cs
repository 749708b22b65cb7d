/*
 * Cache item whose expiry and invalid times are both DateTime.MaxValue, so by those times it never
 * lapses; it also holds a flag that callers set and read to mark a request in progress.
 */
using System;

namespace AssemblyCSharp
{
    public class FaqData : ICacheItem , IJsonInnerParsable , IJsonParsable
    {
        private bool mRequest;

        public FaqData()
        {
        }

        public LitJson.JsonData InnerData
        {
            get;
            private set;
        }

        public DateTime GetExpiryTime()
        {
            return DateTime.MaxValue;
        }

        public DateTime GetInvalidTime()
        {
            return DateTime.MaxValue;
        }

        public void SetRequestInProgress(bool value)
        {
            mRequest = value;
        }

        public bool IsRequestInProgress()
        {
            return mRequest;
        }
    }
}
