/*
 * Checks signing certificates and turns a signing configuration into a SignTool argument string.
 * ValidatePfxFile and GetPfxCertificateSubject each open the PFX with its password. Validation
 * also requires a private key and a current validity window, and it reports failures through the
 * out message and the logger rather than by throwing. The store methods map the project's
 * CertStoreLocation and CertStoreName enums onto .NET's StoreLocation and StoreName, open the
 * store read-only and close it in a finally block. BuildSignToolArguments appends options in a
 * fixed order and wraps each value with QuoteArgument, so paths and passwords containing spaces or
 * quotes stay single arguments.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Controller.Services.Signing
{
    /// <summary>
    /// Service for certificate validation and SignTool argument building
    /// </summary>
    public class CertificateService : ICertificateService
    {
        /// <summary>
        /// Validate PFX file and password
        /// </summary>
        public bool ValidatePfxFile(string pfxPath, string password, out string errorMessage)
        {
            Welrotec.PatchPublisher.Logging.Logging.Logger.Info("[CertificateService] Validating PFX file: " + pfxPath);
            // errorMessage is cleared first, so it is null on success and set on every path that
            // returns false.
            errorMessage = null;

            // Empty or whitespace paths are rejected before the file system is touched.
            if (string.IsNullOrWhiteSpace(pfxPath))
            {
                errorMessage = "PFX file path is required.";
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error("[CertificateService] " + errorMessage);
                return false;
            }

            // A missing file gets its own message, separate from the bad-file-or-password case
            // below.
            if (!File.Exists(pfxPath))
            {
                errorMessage = "PFX file not found: " + pfxPath;
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error("[CertificateService] " + errorMessage);
                return false;
            }

            try
            {
                // Simply load the certificate to validate the file and password
                using (var cert = new X509Certificate2(pfxPath, password, X509KeyStorageFlags.Exportable))
                {
                    // NotBefore and NotAfter are logged in short date format.
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info($"[CertificateService] Certificate loaded - Subject: {cert.Subject}, Valid: {cert.NotBefore:d} to {cert.NotAfter:d}");

                    // Check if certificate has a private key (required for signing)
                    if (!cert.HasPrivateKey)
                    {
                        errorMessage = "Certificate does not contain a private key.";
                        Welrotec.PatchPublisher.Logging.Logging.Logger.Error("[CertificateService] " + errorMessage);
                        return false;
                    }

                    // Check if certificate is currently valid
                    var now = DateTime.Now;
                    // Validity is compared against local DateTime.Now; a certificate that is not
                    // yet valid or has expired fails even when it has a private key.
                    if (now < cert.NotBefore || now > cert.NotAfter)
                    {
                        errorMessage = $"Certificate is not valid. Valid from {cert.NotBefore:d} to {cert.NotAfter:d}.";
                        Welrotec.PatchPublisher.Logging.Logging.Logger.Error(errorMessage);
                        return false;
                    }

                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("[CertificateService] PFX validation successful");
                    return true;
                }
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                // A CryptographicException from loading is reported as a bad file or wrong
                // password, with the library's message appended.
                errorMessage = "Invalid PFX file or password: " + ex.Message;
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error(errorMessage);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception also becomes a false result with a message, so load errors
                // reach the caller as false.
                errorMessage = "Error validating PFX file: " + ex.Message;
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error(errorMessage);
                return false;
            }
        }

        /// <summary>
        /// Get certificate subject from PFX file
        /// </summary>
        public string GetPfxCertificateSubject(string pfxPath, string password)
        {
            try
            {
                Welrotec.PatchPublisher.Logging.Logging.Logger.Info("[CertificateService] Getting certificate subject from: " + pfxPath);

                // If loading fails, for example with a wrong password, the exception is logged and
                // null is returned, so callers must handle a null subject.
                using (var cert = new X509Certificate2(pfxPath, password, X509KeyStorageFlags.Exportable))
                {
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Info("[CertificateService] Certificate subject: " + cert.Subject);
                    return cert.Subject;
                }
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Find certificate in Windows certificate store
        /// </summary>
        public X509Certificate2 FindCertificateInStore(string subject, CertStoreLocation location, CertStoreName storeName)
        {
            Welrotec.PatchPublisher.Logging.Logging.Logger.Info($"[CertificateService] Finding certificate in store - Subject: {subject}, Location: {location}, Store: {storeName}");

            // Without a subject, no store is opened and null is returned.
            if (string.IsNullOrWhiteSpace(subject))
            {
                Welrotec.PatchPublisher.Logging.Logging.Logger.Error("[CertificateService] Subject is required");
                return null;
            }

            // Unknown enum values fall back to CurrentUser and My in the converters below.
            var storeLocation = ConvertToStoreLocation(location);

            using (var store = new X509Store(ConvertToStoreName(storeName), storeLocation))
            {
                try
                {
                    // Both searches below pass validOnly as false, so expired or untrusted
                    // certificates are included in the matches.
                    store.Open(OpenFlags.ReadOnly);

                    // Search by subject name (try exact match first)
                    var certificates = store.Certificates.Find(
                        X509FindType.FindBySubjectDistinguishedName,
                        subject,
                        false);

                    // If not found, try searching by subject string directly
                    if (certificates.Count == 0)
                    {
                        // FindBySubjectName also matches part of a subject name, so a plain name
                        // such as Build Signer can match when the full distinguished-name search
                        // found nothing.
                        certificates = store.Certificates.Find(
                            X509FindType.FindBySubjectName,
                            subject,
                            false);
                    }

                    // Return the first certificate with a private key
                    foreach (X509Certificate2 cert in certificates.Cast<X509Certificate2>())
                    {
                        // Certificates without a private key cannot sign, so they are skipped; the
                        // first usable one in collection order wins.
                        if (cert.HasPrivateKey)
                        {
                            return cert;
                        }
                    }

                    // Null covers two cases: no match at all, and matches that all lack a private
                    // key.
                    return null;
                }
                finally
                {
                    // Close runs in finally even when a certificate is returned from inside the
                    // loop.
                    store.Close();
                }
            }
        }

        /// <summary>
        /// Get all certificates from a Windows certificate store
        /// </summary>
        public X509Certificate2Collection GetCertificatesFromStore(CertStoreLocation location, CertStoreName storeName)
        {
            // Uses the same location and name mapping as FindCertificateInStore but applies no
            // filtering: every certificate in the store is returned, with or without a private
            // key.
            var storeLocation = ConvertToStoreLocation(location);

            using (var store = new X509Store(ConvertToStoreName(storeName), storeLocation))
            {
                try
                {
                    store.Open(OpenFlags.ReadOnly);
                    // A copy: Mono's Close empties the collection that Certificates hands out.
                    return new X509Certificate2Collection(store.Certificates);
                }
                finally
                {
                    store.Close();
                }
            }
        }

        /// <summary>
        /// Build SignTool arguments for signing a package
        /// </summary>
        public string BuildSignToolArguments(SigningConfiguration config, string packagePath)
        {
            // Both inputs are required; a missing config or a blank package path throws instead of
            // producing a partial command.
            if (config == null)
                throw new ArgumentNullException(nameof(config));

            if (string.IsNullOrWhiteSpace(packagePath))
                throw new ArgumentNullException(nameof(packagePath));

            // Options are appended in a fixed order: sign, the SHA256 file digest, the optional
            // timestamp, the certificate selection, and finally the package path.
            var args = "sign";

            // Add file digest algorithm
            args += " /fd SHA256";

            // Add timestamp server
            if (!string.IsNullOrWhiteSpace(config.TimeStampUrl))
            {
                // /td is only ever added together with /tr, and both use SHA256.
                args += " /tr " + QuoteArgument(config.TimeStampUrl) + " /td SHA256";
            }

            // Add certificate based on type
            if (config.CertificateType == CertificateType.PfxFile)
            {
                // For a PFX, /f and /p are each added only when their value is non-blank, so a PFX
                // without a password yields just /f.
                if (!string.IsNullOrWhiteSpace(config.PfxFilePath))
                {
                    args += " /f " + QuoteArgument(config.PfxFilePath);
                }

                if (!string.IsNullOrWhiteSpace(config.PfxPassword))
                {
                    args += " /p " + QuoteArgument(config.PfxPassword);
                }
            }
            else if (config.CertificateType == CertificateType.CertificateStore)
            {
                // Certificate store - use subject name
                if (!string.IsNullOrWhiteSpace(config.CertificateSubject))
                {
                    // Every occurrence of CN= is removed, not only a leading one, and the rest is
                    // trimmed; for example CN=Build Signer becomes Build Signer before it is
                    // passed to /n.
                    var subject = config.CertificateSubject.Replace("CN=", "").Trim();
                    args += " /n " + QuoteArgument(subject);
                }

                // Add machine store flag if using LocalMachine
                if (config.StoreLocation == CertStoreLocation.LocalMachine)
                {
                    // /sm is added only for LocalMachine; for any other location no store flag is
                    // added.
                    args += " /sm";
                }
            }

            // Add package file path
            args += " " + QuoteArgument(packagePath);

            // A certificate type other than PfxFile or CertificateStore adds no certificate
            // option. Example: PfxFile with path a.pfx, no password and no timestamp, for package
            // p.msi, gives sign /fd SHA256 /f "a.pfx" "p.msi".
            return args;
        }

        /// <summary>
        /// Quote a value as a single command-line argument, escaping quotes and trailing backslashes
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Builds a double-quoted argument following the Windows command-line rule that
            // backslashes are literal unless they come before a quote.
            var builder = new StringBuilder("\"");
            var backslashes = 0;

            // Callers pass only non-blank values; an empty string would still produce a pair of
            // quotes.
            foreach (var c in value)
            {
                // Backslashes are only counted here, because how many to write depends on the
                // character that follows them.
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (c == '"')
                {
                    // Before a quote, each pending backslash is doubled and one more is added to
                    // escape the quote itself, so x\" becomes x\\\".
                    builder.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    // Before any other character, pending backslashes are written as they were.
                    builder.Append('\\', backslashes);
                }

                builder.Append(c);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so they cannot escape the closing quote, so C:\dir\
            // becomes "C:\dir\\".
            builder.Append('\\', backslashes * 2);
            builder.Append('"');
            return builder.ToString();
        }

        /// <summary>
        /// Convert CertStoreLocation to .NET StoreLocation
        /// </summary>
        private StoreLocation ConvertToStoreLocation(CertStoreLocation location)
        {
            // Any value other than LocalMachine, including unknown ones, maps to CurrentUser.
            switch (location)
            {
                case CertStoreLocation.CurrentUser:
                    return StoreLocation.CurrentUser;
                case CertStoreLocation.LocalMachine:
                    return StoreLocation.LocalMachine;
                default:
                    return StoreLocation.CurrentUser;
            }
        }

        /// <summary>
        /// Convert CertStoreName to .NET StoreName
        /// </summary>
        private StoreName ConvertToStoreName(CertStoreName storeName)
        {
            // CA maps to .NET's CertificateAuthority name, and unlisted values fall back to the
            // personal My store.
            switch (storeName)
            {
                case CertStoreName.My:
                    return StoreName.My;
                case CertStoreName.Root:
                    return StoreName.Root;
                case CertStoreName.CA:
                    return StoreName.CertificateAuthority;
                case CertStoreName.TrustedPublisher:
                    return StoreName.TrustedPublisher;
                default:
                    return StoreName.My;
            }
        }
    }
}
