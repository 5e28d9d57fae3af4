/*
 * DateTimeParse reads text in the invariant culture and converts any stated offset to UTC;
 * AppDateTime.UtcNow returns the system UTC clock.
 */
using System;
using System.Globalization;

namespace LTFramework.Core
{
    public static class TimeUtils
    {
        public static DateTime DateTimeParse(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
        }
    }

    public static class AppDateTime
    {
        public static DateTime UtcNow
        {
            get { return DateTime.UtcNow; }
        }
    }
}
