/*
 * Checks the package path and configuration, then signs the package by one of two routes. Standard
 * signing asks the certificate service to build a SignTool argument string and hands it to the
 * SignTool service. Custom signing runs a configured script through ProcessExecutor, then reads
 * the file back to confirm it now has a signature. The order of checks is fixed: input checks
 * first, then a disabled-signing skip, then the already-signed check, then configuration
 * validation, and the signing call last. Every outcome, including exceptions during signing, is
 * returned as a SigningResult rather than thrown.
 */
namespace Welrotec.PatchPublisher.Controller.Services.Signing
{
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using Core.Model.Signing;
    using Core.Services.Signing;
    using static Welrotec.PatchPublisher.Logging.Logging;

    /// <summary>
    /// Main service for orchestrating package signing operations
    /// </summary>
    public class PackageSigningService : IPackageSigningService
    {
        #region Fields

        /// <summary>
        /// Supplies the PFX and certificate-store checks and builds the SignTool argument string
        /// for Standard signing.
        /// </summary>
        private readonly ICertificateService _certificateService;
        /// <summary>
        /// Runs SignTool and reads existing signatures; it serves both the already-signed check and
        /// the check after a custom script has run.
        /// </summary>
        private readonly ISignToolService _signToolService;

        #endregion

        #region Constructor

        public PackageSigningService(
            ICertificateService certificateService,
            ISignToolService signToolService)
        {
            // Both dependencies are required, so a null one fails when the service is built
            // instead of on the first signing call.
            _certificateService = certificateService ?? throw new ArgumentNullException(nameof(certificateService));
            _signToolService = signToolService ?? throw new ArgumentNullException(nameof(signToolService));
        }

        #endregion

        #region IPackageSigningService Implementation

        /// <summary>
        /// Signs a package file according to the provided configuration
        /// </summary>
        /// <param name="packagePath">Path to the package file to sign</param>
        /// <param name="config">Signing configuration</param>
        /// <returns>Result of the signing operation</returns>
        public async Task<SigningResult> SignPackageAsync(string packagePath, SigningConfiguration config)
        {
            // Validate inputs
            if (string.IsNullOrWhiteSpace(packagePath))
            {
                // A whitespace-only path counts as missing; like the checks after it, this returns
                // a Failed result instead of throwing.
                return SigningResult.Failed("Package path is required.");
            }

            if (!File.Exists(packagePath))
            {
                return SigningResult.Failed($"Package file not found: {packagePath}");
            }

            // The configuration is checked after the file exists, so a missing file is reported
            // first even when the configuration is also null.
            if (config == null)
            {
                return SigningResult.Failed("Signing configuration is required.");
            }

            // Check if signing is enabled
            if (config.SigningType == SigningType.None)
            {
                // None returns before the signature check and validation, so a disabled
                // configuration is never validated.
                return SigningResult.Skipped("Signing is disabled.");
            }

            // Check if package is already signed
            if (IsPackageSigned(packagePath))
            {
                // The signature check comes before configuration validation, so an already-signed
                // file returns AlreadySigned even when its configuration would fail validation.
                return SigningResult.AlreadySigned(packagePath);
            }

            // Validate configuration
            var (isValid, error) = ValidateConfiguration(config);
            // For Standard signing, validation also checks SignTool availability and the
            // certificate; its message is returned with an "Invalid configuration" prefix.
            if (!isValid)
            {
                return SigningResult.Failed($"Invalid configuration: {error}");
            }

            // Perform signing based on type
            if (config.SigningType == SigningType.Standard)
            {
                return await SignWithSignToolAsync(packagePath, config);
            }
            else if (config.SigningType == SigningType.Custom)
            {
                return await SignWithCustomScriptAsync(packagePath, config);
            }

            // Reached only for a SigningType value other than None, Standard and Custom.
            return SigningResult.Failed("Unknown signing type.");
        }

        /// <summary>
        /// Checks if a package is already signed
        /// </summary>
        public bool IsPackageSigned(string packagePath)
        {
            // A blank or missing path returns false without calling the SignTool service.
            if (string.IsNullOrWhiteSpace(packagePath) || !File.Exists(packagePath))
            {
                return false;
            }

            return _signToolService.IsFileSigned(packagePath);
        }

        /// <summary>
        /// Validates signing configuration before attempting to sign
        /// </summary>
        public (bool isValid, string errorMessage) ValidateConfiguration(SigningConfiguration config)
        {
            if (config == null)
            {
                return (false, "Configuration is null.");
            }

            // Validate basic configuration
            var (isValid, error) = config.Validate();
            // config.Validate runs first for every signing type; for Custom signing it is the only
            // check applied.
            if (!isValid)
            {
                return (isValid, error);
            }

            // Additional validation based on signing type
            if (config.SigningType == SigningType.Standard)
            {
                // Check if SignTool is available
                if (!_signToolService.IsSignToolAvailable())
                {
                    // This check runs before any certificate work, so a missing SignTool is
                    // reported even when the certificate is fine.
                    return (false, "SignTool.exe is not available. Please ensure it is installed in the SignTool directory.");
                }

                // Validate certificate if PFX or CertificateStore
                if (config.CertificateType == CertificateType.PfxFile)
                {
                    // The PFX path and password go to the certificate service, which supplies its
                    // own error text.
                    if (!_certificateService.ValidatePfxFile(config.PfxFilePath, config.PfxPassword, out var pfxError))
                    {
                        return (false, pfxError);
                    }
                }
                else if (config.CertificateType == CertificateType.CertificateStore)
                {
                    // The lookup is by subject in the configured store location and store name;
                    // null means no certificate matched.
                    var cert = _certificateService.FindCertificateInStore(
                        config.CertificateSubject,
                        config.StoreLocation,
                        config.StoreName);

                    if (cert == null)
                    {
                        return (false, $"Certificate not found in store: {config.CertificateSubject}");
                    }

                    // Signing needs the private key, so a store certificate without one is
                    // rejected here.
                    if (!cert.HasPrivateKey)
                    {
                        return (false, "Certificate does not have a private key.");
                    }

                    // Check certificate validity
                    if (DateTime.Now < cert.NotBefore || DateTime.Now > cert.NotAfter)
                    {
                        // Local time is compared with the certificate's NotBefore and NotAfter;
                        // for example, a certificate that expired yesterday fails here and its
                        // range is printed as short dates.
                        return (false, $"Certificate is not valid. Valid from {cert.NotBefore:d} to {cert.NotAfter:d}.");
                    }
                }
            }

            // Other certificate types, and Custom signing, pass once config.Validate succeeds.
            return (true, null);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Signs a package using SignTool
        /// </summary>
        private async Task<SigningResult> SignWithSignToolAsync(string packagePath, SigningConfiguration config)
        {
            // Exceptions from building the arguments or from running SignTool become a Failed
            // result that carries the exception.
            try
            {
                // Build SignTool arguments using CertificateService
                var signToolArguments = _certificateService.BuildSignToolArguments(config, packagePath);

                // Execute SignTool
                return await _signToolService.SignFileAsync(packagePath, signToolArguments);
            }
            catch (Exception ex)
            {
                return SigningResult.Failed($"Error signing with SignTool: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Signs a package using a custom script
        /// </summary>
        private async Task<SigningResult> SignWithCustomScriptAsync(string packagePath, SigningConfiguration config)
        {
            // Example: a configured value of "  /sign\r\n   {FILE}   /t x" becomes "/sign {FILE}
            // /t x" and then /sign "C:\p\a.msi" /t x.
            try
            {
                // Build arguments by replacing {FILE} placeholder
                var arguments = config.CustomSigningArguments;

                // Replace multi-line arguments with single line
                arguments = arguments.Replace("\r\n", " ")
                                   .Replace("\r", " ")
                                   .Replace("\n", " ")
                                   .Trim();

                // Remove multiple spaces
                while (arguments.Contains("  "))
                {
                    // Replace works on pairs that do not overlap, so it has to repeat; four spaces
                    // become two after one pass and one after the next. Spaces are collapsed
                    // before {FILE} is inserted, so spaces inside the quoted package path are
                    // kept.
                    arguments = arguments.Replace("  ", " ");
                }

                // Replace {FILE} placeholder with quoted file path
                arguments = arguments.Replace("{FILE}", $"\"{packagePath}\"");

                // Execute custom script
                var (exitCode, output, error) = await ProcessExecutor.ExecuteAsync(
                    config.CustomSigningPath,
                    arguments,
                    300);

                // The script gets a 300-second limit, and exit code 0 is not taken on its own: the
                // file is checked again for a signature.
                if (exitCode == 0)
                {
                    // Verify signing was successful
                    if (IsPackageSigned(packagePath))
                    {
                        return SigningResult.Success(packagePath, "Package signed successfully with custom script.");
                    }
                    else
                    {
                        // A zero exit code without a readable signature gives a Warning, not a
                        // Failure.
                        return SigningResult.Warning("Custom signing script completed, but signature could not be verified.");
                    }
                }
                else
                {
                    // The message uses stderr when it has text and falls back to stdout otherwise.
                    var errorMessage = !string.IsNullOrWhiteSpace(error) ? error : output;
                    return SigningResult.Failed($"Custom signing script failed with exit code {exitCode}: {errorMessage}");
                }
            }
            catch (TimeoutException ex)
            {
                // ProcessExecutor throws TimeoutException after killing the process at the limit.
                return SigningResult.Failed("Custom signing script timed out.", ex);
            }
            catch (Exception ex)
            {
                return SigningResult.Failed($"Error executing custom signing script: {ex.Message}", ex);
            }
        }

        #endregion
    }
}
