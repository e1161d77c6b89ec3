using System;
using System.Globalization;

namespace Welrotec.PatchPublisher.Core.Extensions
{
    public static class ValueConversion
    {
        /// <summary>
        /// Reads a date and time that the SVM sends in UTC and gives it in the local time zone;
        /// text that is not a date gives DateTime.MinValue.
        /// </summary>
        public static DateTime GetLocalTimeZoneDateTime(string utcDateTime)
        {
            return DateTime.TryParse(utcDateTime, CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var value)
                ? value.ToLocalTime()
                : DateTime.MinValue;
        }
    }
}
