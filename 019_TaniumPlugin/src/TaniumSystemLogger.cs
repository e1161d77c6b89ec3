/*
 * Shares one set of HTTP logging callbacks through the static Log instance; the private
 * constructor blocks outside instances, so callers assign callbacks on Log.
 */
using System.Net.Http;

namespace TaniumPlugin
{
    public class TaniumSystemLogger : ITaniumSystemLogger
    {
        public static TaniumSystemLogger Log = new TaniumSystemLogger();

        private TaniumSystemLogger()
        {
        }

        public LogHttpRequestCallback HttpRequest { get; set; }
        public LogHttpResponseCallback HttpResponse { get; set; }
        public LogHttpContentCallback HttpContent { get; set; }

    }
}
