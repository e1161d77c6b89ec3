/*
 * Turns a TimeZoneInfo into the name reported as the issuer's time zone. GetIssuerTimeZone looks
 * the zone's Id up in a fixed table of Windows ids and returns the mapped IANA name, or else the
 * Id itself.
 */
using System;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Constants
{
    public static class TimeZoneConstants
    {
        /// <summary>
        /// IANA names of the Windows time zones; a zone whose id is already an IANA name (as on
        /// Mono) is used as it is.
        /// </summary>
        private static readonly Dictionary<string, string> WindowsToIana = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["UTC"] = "Etc/UTC",
            ["GMT Standard Time"] = "Europe/London",
            ["W. Europe Standard Time"] = "Europe/Berlin",
            ["Romance Standard Time"] = "Europe/Paris",
            ["Central Europe Standard Time"] = "Europe/Budapest",
            ["E. Europe Standard Time"] = "Europe/Chisinau",
            ["FLE Standard Time"] = "Europe/Kiev",
            ["Russian Standard Time"] = "Europe/Moscow",
            ["India Standard Time"] = "Asia/Kolkata",
            ["China Standard Time"] = "Asia/Shanghai",
            ["Tokyo Standard Time"] = "Asia/Tokyo",
            ["AUS Eastern Standard Time"] = "Australia/Sydney",
            ["Eastern Standard Time"] = "America/New_York",
            ["Central Standard Time"] = "America/Chicago",
            ["Mountain Standard Time"] = "America/Denver",
            ["Pacific Standard Time"] = "America/Los_Angeles",
        };

        public static string GetIssuerTimeZone(TimeZoneInfo timeZone)
        {
            // The table's comparer ignores case, so the id "pacific standard time" still gives
            // "America/Los_Angeles". An id that is not a key comes back unchanged, for example
            // "Europe/Berlin" or "Hawaiian Standard Time". A null timeZone throws when Id is read.
            return WindowsToIana.TryGetValue(timeZone.Id, out var iana) ? iana : timeZone.Id;
        }
    }
}
