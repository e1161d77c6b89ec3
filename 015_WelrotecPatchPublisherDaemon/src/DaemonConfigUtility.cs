/*
 * Provides a static lookup of a certificate by thumbprint in the local machine's personal (My)
 * store.
 */
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Newtonsoft.Json;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Welrotec.PatchPublisher.Daemon
{
    public class DaemonConfigUtility
    {
        #region UTILITY

        /// <summary>
        /// Opens the store read-only and compares thumbprints ignoring case, so lowercase input
        /// still matches. Returns the first match, or null when none matches.
        /// </summary>
        public static X509Certificate2 FindCertificate(string thumbprint)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2 certificate = store.Certificates.OfType<X509Certificate2>().FirstOrDefault(x =>
                string.Equals(x.Thumbprint, thumbprint, System.StringComparison.OrdinalIgnoreCase));

            store.Close();

            return certificate;
        }

        #endregion
    }
}
