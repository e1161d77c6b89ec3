/*
 * Holds proxy host, port and credentials for outgoing connections; values are stored as given and
 * remain settable afterwards.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class ConnectionProxy
    {
        public string ProxyHost { get; set; }
        public int ProxyPort { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }

        /// <summary>
        /// Assigns each argument directly; the port is not range-checked and may be zero or
        /// negative.
        /// </summary>
        public ConnectionProxy(string proxyHost, int proxyPort, string proxyUsername, string proxyPassword)
        {
            ProxyHost = proxyHost;
            ProxyPort = proxyPort;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
        }
    }
}
