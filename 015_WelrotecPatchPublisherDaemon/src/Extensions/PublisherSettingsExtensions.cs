/*
 * Helpers that read distribution system entries from the publisher settings and build an HTTP
 * handler that uses the proxy from the settings.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;

namespace Welrotec.PatchPublisher.Daemon.Extensions
{
    public static class PublisherSettingsExtensions
    {
        /// <summary>
        /// A null list gives default. With no name, it returns the first entry of the requested
        /// type; otherwise it returns the first entry matching both type and connection name. The
        /// entry is cast to T, so an entry that is not a T throws InvalidCastException.
        /// </summary>
        public static T GetOfType<T>(this IPatchPublisherSettings settings, DistributionSystemType distributionSystemType,string name = null)
        {
            if (settings.DistributionSystems == null)
            {
                return default;
            }

            if (string.IsNullOrEmpty(name))
            {
                return (T)settings.DistributionSystems.FirstOrDefault(y => y.DistributionType.Equals(distributionSystemType));
            }
            else
            {
                return (T)settings.DistributionSystems
                    .FirstOrDefault(
                        x => x.DistributionType.Equals(distributionSystemType) &&
                        x.ConnectionName.Equals(name));
            }

        }

        /// <summary>
        /// Returns true when at least one entry has type Wsus; a null list counts as having none.
        /// </summary>
        public static bool HasWsusConnection(this IPatchPublisherSettings settings)
        {
            if (settings.DistributionSystems == null)
            {
                return false;
            }
            return settings.DistributionSystems.Any(x => x.DistributionType.Equals(DistributionSystemType.Wsus));
        }

        /// <summary>
        /// Each call builds a new WebRequestHandler with cookies turned off and the proxy taken
        /// from PublisherProxy.GetWebProxy.
        /// </summary>
        public static HttpMessageHandler GetHttpMessageHandler(this HttpMessageHandler httpMessageHandler, IPatchPublisherSettings settings)
        {
            return new System.Net.Http.WebRequestHandler
            {
                UseCookies = false,
                Proxy = PublisherProxy.GetWebProxy(settings)
            };
        }
    }
}
