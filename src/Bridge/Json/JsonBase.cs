/*
 * Converts between UTCDateTime and the wire's millisecond count, with nullable forms that map null
 * to null in both directions; the JSON text itself is left to each subclass's GetJsonString.
 */
using System;
using System.Runtime.Serialization;
using lorrevia.com.Bridge.Common;

namespace lorrevia.com.Bridge.Json
{
    /// <summary>
    /// The base of every payload class. Times go over the wire as numbers: milliseconds since
    /// 1970-01-01 00:00:00 UTC.
    /// </summary>
    [DataContract]
    public abstract class JsonBase
    {
        private static readonly DateTime s_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public abstract string GetJsonString();

        public static UTCDateTime GetUTCDateTime(long inTimeNumber)
        {
            // 1000 gives one second past the epoch, and a negative number gives a time before it.
            return new UTCDateTime(s_Epoch.AddMilliseconds(inTimeNumber));
        }

        public static long GetTimeNumber(UTCDateTime inUTCDateTime)
        {
            // The cast toward zero drops any part of a millisecond; the argument must not be null.
            return (long)(inUTCDateTime.DateTime - s_Epoch).TotalMilliseconds;
        }

        public static UTCDateTime GetUTCDateTime_Null(long? inTimeNumber)
        {
            if (inTimeNumber.HasValue == false)
            {
                return null;
            }
            return GetUTCDateTime(inTimeNumber.Value);
        }

        public static long? GetTimeNumber_Null(UTCDateTime inUTCDateTime)
        {
            if (inUTCDateTime == null)
            {
                return null;
            }
            return GetTimeNumber(inUTCDateTime);
        }
    }
}
