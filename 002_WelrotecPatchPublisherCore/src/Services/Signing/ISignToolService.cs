using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Signing;

namespace Welrotec.PatchPublisher.Core.Services.Signing
{
    /// <summary>
    /// Interface for SignTool operations
    /// </summary>
    public interface ISignToolService
    {
        /// <summary>
        /// Performs the actual signing operation
        /// </summary>
        /// <param name="filePath">Path to file to sign</param>
        /// <param name="signToolArguments">Arguments for signtool.exe</param>
        /// <returns>SigningResult with operation details</returns>
        Task<SigningResult> SignFileAsync(string filePath, string signToolArguments);

        /// <summary>
        /// Checks if a file is already Authenticode-signed
        /// </summary>
        /// <param name="filePath">Path to file to check</param>
        /// <returns>True if file is signed</returns>
        bool IsFileSigned(string filePath);

        /// <summary>
        /// Gets the path to signtool.exe
        /// </summary>
        string GetSignToolPath();

        /// <summary>
        /// Checks if signtool is available on the system
        /// </summary>
        /// <returns>True if signtool is available</returns>
        bool IsSignToolAvailable();
    }
}
