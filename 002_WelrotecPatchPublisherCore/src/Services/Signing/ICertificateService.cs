using System.Security.Cryptography.X509Certificates;

namespace Welrotec.PatchPublisher.Core.Services.Signing
{
    /// <summary>
    /// Interface for certificate management operations
    /// </summary>
    public interface ICertificateService
    {
        /// <summary>
        /// Validates a PFX file and its password
        /// </summary>
        /// <param name="pfxPath">Path to the PFX file</param>
        /// <param name="password">Password for the PFX file</param>
        /// <param name="errorMessage">Error message if validation fails</param>
        /// <returns>True if PFX is valid, false otherwise</returns>
        bool ValidatePfxFile(string pfxPath, string password, out string errorMessage);

        /// <summary>
        /// Gets certificate subject from a PFX file
        /// </summary>
        /// <param name="pfxPath">Path to the PFX file</param>
        /// <param name="password">Password for the PFX file</param>
        /// <returns>Certificate subject line</returns>
        string GetPfxCertificateSubject(string pfxPath, string password);

        /// <summary>
        /// Finds certificate in Windows Certificate Store
        /// </summary>
        /// <param name="subject">Certificate subject (CN value)</param>
        /// <param name="location">Store location</param>
        /// <param name="storeName">Store name</param>
        /// <returns>Found certificate or null</returns>
        X509Certificate2 FindCertificateInStore(string subject, Model.Signing.CertStoreLocation location, Model.Signing.CertStoreName storeName);

        /// <summary>
        /// Gets list of certificates from a specific store
        /// </summary>
        /// <param name="location">Store location</param>
        /// <param name="storeName">Store name</param>
        /// <returns>Collection of certificates</returns>
        X509Certificate2Collection GetCertificatesFromStore(Model.Signing.CertStoreLocation location, Model.Signing.CertStoreName storeName);

        /// <summary>
        /// Builds signtool arguments for signing
        /// </summary>
        /// <param name="config">Signing configuration</param>
        /// <param name="packagePath">Path to package to sign</param>
        /// <returns>SignTool arguments string</returns>
        string BuildSignToolArguments(Model.Signing.SigningConfiguration config, string packagePath);
    }
}
