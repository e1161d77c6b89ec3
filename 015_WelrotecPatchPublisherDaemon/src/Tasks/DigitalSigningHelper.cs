using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Services.Signing;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Daemon.Tasks
{
    /// <summary>
    /// Helper class for digital signing functionality in the daemon.
    /// Provides centralized logic for signing packages when available.
    /// </summary>
    public static class DigitalSigningHelper
    {
        /// <summary>
        /// Signs a package if digital signing is configured and auto-signing is enabled.
        /// </summary>
        /// <param name="packagePath">Path to the package file</param>
        /// <param name="signingService">Package signing service (can be null)</param>
        /// <param name="settings">Patch publisher settings</param>
        /// <param name="logAction">Optional logging action</param>
        /// <returns>The outcome of the signing attempt</returns>
        public static async Task<SigningResult> SignPackageIfEnabledAsync(
            string packagePath, 
            IPackageSigningService signingService,
            IPatchPublisherSettings settings,
            Action<string> logAction = null)
        {
            // A null service or missing signature settings means signing is skipped without
            // logging.
            if (signingService == null || settings?.DigitalSignature == null)
            {
                return SigningResult.Skipped("Signing service or configuration not available.");
            }

            var config = settings.DigitalSignature;
            
            // Check if auto-signing is enabled
            if (!config.AutoSignEnabled || config.SigningType == SigningType.None)
            {
                logAction?.Invoke($"[DigitalSigning] Auto-signing is disabled.");
                return SigningResult.Skipped("Auto-signing is disabled.");
            }

            try
            {
                logAction?.Invoke($"[DigitalSigning] Auto-signing package: {packagePath}");

                // Validate configuration before signing
                var (isValid, errorMessage) = signingService.ValidateConfiguration(config);
                // Invalid configuration yields a warning, not a failure, so the caller can still
                // publish unsigned.
                if (!isValid)
                {
                    logAction?.Invoke($"[DigitalSigning] Invalid configuration: {errorMessage}");
                    return SigningResult.Warning($"Signing skipped - Invalid configuration: {errorMessage}");
                }

                // Check if package is already signed
                if (signingService.IsPackageSigned(packagePath))
                {
                    logAction?.Invoke($"[DigitalSigning] Package is already signed.");
                    return SigningResult.AlreadySigned(packagePath);
                }

                // Perform signing
                var result = await signingService.SignPackageAsync(packagePath, config);
                
                // The service's result is returned unchanged whether it succeeded or not; only
                // logging differs.
                if (result.IsSuccess)
                {
                    logAction?.Invoke($"[DigitalSigning] Package signed successfully: {result.Message}");
                }
                else
                {
                    logAction?.Invoke($"[DigitalSigning] Signing failed: {result.Message}");
                }

                return result;
            }
            catch (Exception ex)
            {
                var errorMessage = $"Unexpected error during auto-signing: {ex.Message}";
                logAction?.Invoke($"[DigitalSigning] {errorMessage}");
                return SigningResult.Failed(errorMessage, ex);
            }
        }
    }
}
