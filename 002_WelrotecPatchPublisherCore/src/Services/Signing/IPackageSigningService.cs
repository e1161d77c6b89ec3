using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Signing;

namespace Welrotec.PatchPublisher.Core.Services.Signing
{
    /// <summary>
    /// Interface for package signing operations
    /// </summary>
    public interface IPackageSigningService
    {
        /// <summary>
        /// Signs a package file with Authenticode signature
        /// </summary>
        /// <param name="packagePath">Path to the package to sign</param>
        /// <param name="config">Signing configuration</param>
        /// <returns>Result of signing operation</returns>
        Task<SigningResult> SignPackageAsync(string packagePath, SigningConfiguration config);

        /// <summary>
        /// Checks if a package is already signed
        /// </summary>
        /// <param name="packagePath">Path to the package</param>
        /// <returns>True if package is signed</returns>
        bool IsPackageSigned(string packagePath);

        /// <summary>
        /// Validates signing configuration
        /// </summary>
        /// <param name="config">Configuration to validate</param>
        /// <returns>Tuple of (isValid, errorMessage)</returns>
        (bool isValid, string errorMessage) ValidateConfiguration(SigningConfiguration config);
    }
}
