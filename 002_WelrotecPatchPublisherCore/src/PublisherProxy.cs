/*
 * Builds proxy objects from settings: GetWebProxy returns a WebProxy and GetClientProxy returns an
 * HttpClientHandler. Both format an http address from host and port and make credentials from the
 * proxy user and password. They use these only when the host is non-empty and the port is
 * positive; otherwise they return a proxy or handler with no address set.
 */
using System.Net.Http;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;

namespace Welrotec.PatchPublisher.Core
{
    public static class PublisherProxy
    {
        public static System.Net.WebProxy GetWebProxy(IPatchPublisherSettings settings)
        {
            var address = $"http://{settings.ProxyHost}:{settings.ProxyPort}";
            var credentials = new System.Net.NetworkCredential(settings.ProxyUsername, settings.ProxyPassword);
            if (!string.IsNullOrEmpty(settings.ProxyHost) && settings.ProxyPort > 0)
            {
                Logger.Info($"Connecting via ProxyHost/Port: {settings.ProxyHost}/{settings.ProxyPort}");
                // The false argument means local addresses are not bypassed; no bypass list is
                // given.
                return new System.Net.WebProxy(address, false ,null, credentials);
            }
            return new System.Net.WebProxy();
            
        }

        public static HttpClientHandler GetClientProxy(ISvmTestConnectionContext data)
        {
            var address = $"http://{data.ConnectionProxy.ProxyHost}:{data.ConnectionProxy.ProxyPort}";
            var credentials = new System.Net.NetworkCredential(data.ConnectionProxy.ProxyUsername, data.ConnectionProxy.ProxyPassword);
            if (!string.IsNullOrEmpty(data.ConnectionProxy.ProxyHost) && data.ConnectionProxy.ProxyPort > 0)
            {
                Logger.Info($"Connecting via ProxyHost/Port: {data.ConnectionProxy.ProxyHost}/{data.ConnectionProxy.ProxyPort}");
                return new HttpClientHandler
                {
                    UseDefaultCredentials = false,
                    UseProxy = true,
                    Proxy = new System.Net.WebProxy(address, false, null, credentials),
                };
            }
            return new HttpClientHandler();
        }
    }
}
