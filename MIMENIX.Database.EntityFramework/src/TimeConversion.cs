using System;

namespace MIMENIX.Database.EntityFramework
{
    internal static class TimeConversion
    {
        /// <summary>
        /// The moment that many seconds after 1970-01-01 00:00 UTC, with offset zero.
        /// </summary>
        public static DateTimeOffset FromUnixTimeSeconds(long p_lSeconds)
        {
            return DateTimeOffset.FromUnixTimeSeconds(p_lSeconds);
        }
    }
}
