/*
 * Gets the current time from the Date header of an HTTP response, so every read of Now makes a web
 * request.
 */
using System;
using System.Globalization;
using System.Net;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Infra
{
    public class NetworkDateTime : IDateTime
    {
        public DateTime Now => GetNistTime();

        private DateTime GetNistTime()
        {
            try
            {
                WebRequest request = WebRequest.Create("http://www.microsoft.com");
                using (WebResponse response = request.GetResponse())
                {
                    string dateHeader = response.Headers["date"];
                    // AssumeUniversal without AdjustToUniversal yields the time converted to local
                    // time. Any failure is logged and returns DateTime.MinValue.
                    return DateTime.ParseExact(dateHeader, "ddd, dd MMM yyyy HH:mm:ss 'GMT'", CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.AssumeUniversal);
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Unable to get DateTime from internet. {ex}");
                return DateTime.MinValue;
            }
        }
    }
}
