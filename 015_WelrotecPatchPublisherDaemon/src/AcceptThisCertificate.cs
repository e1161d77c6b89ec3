/*
 * Builds a server certificate validation callback that accepts a connection when the platform
 * reports no policy errors, and otherwise only when the presented certificate's raw bytes equal
 * those of the certificate given at construction.
 */
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Welrotec.PatchPublisher.Daemon
{
    internal class AcceptThisCertificate
    {
        private readonly X509Certificate certificate;

        public AcceptThisCertificate(X509Certificate certificate)
        {
            this.certificate = certificate;
        }

        public bool VerifyServerCertificate(object sender, X509Certificate x509Certificate, X509Chain chain, SslPolicyErrors sslErrors)
        {
            if (sslErrors == SslPolicyErrors.None)
                return true;

            return x509Certificate.GetRawCertData().SequenceEqual(certificate.GetRawCertData());
        }
    }
}
