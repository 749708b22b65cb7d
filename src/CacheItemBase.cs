/*
 * Base for cached responses. Expiry and invalid times come from the parsed attributes. Without
 * attributes, both return DateTime.MaxValue, so the item is treated as never expiring. A flag
 * records whether a request for it is under way.
 */
using System;

namespace AssemblyCSharp
{
    public class CacheItemBase : ICacheItem
    {
        public CacheItemBase()
        {
        }

        public AppPlatformAttributesObject attributes
        {
            get;
            private set;
        }

        private DateTime CreateTime = DateTime.UtcNow;

        /// <summary>
        /// Returns DateTime.MaxValue when attributes is null, otherwise the attributes' own expiry.
        /// </summary>
        public virtual DateTime GetExpiryTime()
        {
            if (attributes == null)
            {
                return DateTime.MaxValue;
            }
            return attributes.GetExpiryTime();
        }

        public virtual DateTime GetInvalidTime()
        {
            if (attributes == null)
            {
                return DateTime.MaxValue;
            }
            return attributes.GetInvalidTime();
        }

        /// <summary>
        /// Plain flag that callers set and read to mark a fetch for this item as running.
        /// </summary>
        bool mRequest = false;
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
