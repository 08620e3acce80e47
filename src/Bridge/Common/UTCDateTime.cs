using System;
using System.Globalization;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// A point in time held in UTC. It is a class, so an unset value is null, and AddMilliseconds
    /// changes the instance itself; the static values are therefore new instances on each read.
    /// </summary>
    public class UTCDateTime
    {
        /// <summary>
        /// The date form that SaveLocalDate writes.
        /// </summary>
        private const string c_DateFormat = "yyyyMMdd";
        /// <summary>
        /// The form that SaveDateTimeWithMillisec writes; as text it sorts as time sorts.
        /// </summary>
        private const string c_DateTimeWithMillisecFormat = "yyyyMMddHHmmssfff";

        private DateTime m_DateTime;

        /// <summary>
        /// A Local value is converted to UTC; an Unspecified one is taken as UTC.
        /// </summary>
        public UTCDateTime(DateTime inDateTime)
        {
            if (inDateTime.Kind == DateTimeKind.Local)
            {
                m_DateTime = inDateTime.ToUniversalTime();
            }
            else
            {
                m_DateTime = DateTime.SpecifyKind(inDateTime, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Reads the yyyyMMdd of SaveLocalDate, or the yyyyMMddHHmmssfff of
        /// SaveDateTimeWithMillisec. inLocalTime says the text is this machine's local time;
        /// otherwise it is UTC. Text of another form throws FormatException.
        /// </summary>
        public UTCDateTime(string inDateString, bool inLocalTime)
        {
            DateTime tDateTime;
            if (doParse(inDateString, inLocalTime, out tDateTime) == false)
            {
                throw new FormatException("Invalid UTCDateTime:" + inDateString);
            }
            m_DateTime = tDateTime;
        }

        public static bool TryParse(string inDateString, bool inLocalTime, out UTCDateTime outUTCDateTime)
        {
            DateTime tDateTime;
            if (doParse(inDateString, inLocalTime, out tDateTime) == false)
            {
                outUTCDateTime = null;
                return false;
            }
            outUTCDateTime = new UTCDateTime(tDateTime);
            return true;
        }

        private static bool doParse(string inDateString, bool inLocalTime, out DateTime outDateTime)
        {
            DateTimeStyles tStyles;
            if (inLocalTime == true)
            {
                tStyles = DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal;
            }
            else
            {
                tStyles = DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal;
            }
            return DateTime.TryParseExact(inDateString, new string[] { c_DateFormat, c_DateTimeWithMillisecFormat }, CultureInfo.InvariantCulture, tStyles, out outDateTime);
        }

        /// <summary>
        /// The time in UTC (Kind Utc).
        /// </summary>
        public DateTime DateTime
        {
            get { return m_DateTime; }
        }

        /// <summary>
        /// The local date as yyyyMMdd.
        /// </summary>
        public string SaveLocalDate
        {
            get { return m_DateTime.ToLocalTime().ToString(c_DateFormat, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// The UTC time as yyyyMMddHHmmssfff, the form kept in the database.
        /// </summary>
        public string SaveDateTimeWithMillisec
        {
            get { return m_DateTime.ToString(c_DateTimeWithMillisecFormat, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Moves this instance by the given milliseconds.
        /// </summary>
        public void AddMilliseconds(double inMilliseconds)
        {
            m_DateTime = m_DateTime.AddMilliseconds(inMilliseconds);
        }

        public static UTCDateTime NowDateTime
        {
            get { return new UTCDateTime(DateTime.UtcNow); }
        }

        /// <summary>
        /// No end: 9999-12-31 UTC.
        /// </summary>
        public static UTCDateTime MaxDateTime
        {
            get { return new UTCDateTime(new DateTime(9999, 12, 31, 0, 0, 0, DateTimeKind.Utc)); }
        }

        /// <summary>
        /// No start: 0001-01-01 UTC.
        /// </summary>
        public static UTCDateTime MinDateTime
        {
            get { return new UTCDateTime(DateTime.MinValue); }
        }

        /// <summary>
        /// A time not set yet: 1900-01-01 UTC.
        /// </summary>
        public static UTCDateTime InitialDateTime
        {
            get { return new UTCDateTime(new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)); }
        }
    }
}
