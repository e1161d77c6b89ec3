/*
 * Runs the bundled signtool.exe through ProcessExecutor with caller-built arguments and turns its
 * exit code and output into a SigningResult, logging each step. The tool's path comes from
 * SignToolResolver. Before logging, any password after /p in the arguments is masked. Signature
 * detection does not use SignTool: it tries to read the signer certificate embedded in the file,
 * and any failure to read one counts as unsigned.
 */
namespace Welrotec.PatchPublisher.Controller.Services.Signing
{
    using System;
    using System.Security.Cryptography.X509Certificates;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Core.Model.Signing;
    using Core.Services.Signing;
    using static Welrotec.PatchPublisher.Logging.Logging;
    using System.IO;

    /// <summary>
    /// Service for executing SignTool.exe to sign executable files
    /// </summary>
    public class SignToolService : ISignToolService
    {
        /// <summary>
        /// Signs a file using SignTool with the provided certificate and arguments
        /// </summary>
        public async Task<SigningResult> SignFileAsync(string filePath, string signToolArguments)
        {
            // This is logged before validation, so even rejected calls leave a record of the
            // requested file.
            Logger.Info($"[SignToolService] Starting file signing - File: {filePath}");
            // The arguments can carry a PFX password after /p, so they are masked before they
            // reach the log.
            Logger.Info($"[SignToolService] SignTool arguments: {MaskPassword(signToolArguments)}");

            // Each input check logs and returns Failed instead of throwing.
            if (string.IsNullOrWhiteSpace(filePath))
            {
                Logger.Error($"[SignToolService] File path is required");
                return SigningResult.Failed("File path is required.");
            }

            if (!File.Exists(filePath))
            {
                Logger.Error($"[SignToolService] File not found: {filePath}");
                return SigningResult.Failed($"File not found: {filePath}");
            }

            if (string.IsNullOrWhiteSpace(signToolArguments))
            {
                Logger.Error($"[SignToolService] SignTool arguments are required");
                return SigningResult.Failed("SignTool arguments are required.");
            }

            // If signtool.exe is absent, GetSignToolPath throws FileNotFoundException; the general
            // catch below turns that into an "Error during signing" result.
            try
            {
                // Get SignTool path
                var signToolPath = GetSignToolPath();
                Logger.Info($"[SignToolService] Using SignTool from: {signToolPath}");

                // Check if SignTool exists
                if (!File.Exists(signToolPath))
                {
                    Logger.Error($"[SignToolService] SignTool.exe not found at: {signToolPath}");
                    return SigningResult.Failed($"SignTool.exe not found at: {signToolPath}");
                }

                // Execute SignTool process
                Logger.Info($"[SignToolService] Executing SignTool...");
                // SignTool gets a 300-second limit; past it, ProcessExecutor throws the
                // TimeoutException caught below.
                var (exitCode, output, error) = await ProcessExecutor.ExecuteAsync(
                    signToolPath,
                    signToolArguments,
                    300);

                Logger.Info($"[SignToolService] SignTool exit code: {exitCode}");
                
                if (!string.IsNullOrWhiteSpace(output))
                {
                    Logger.Info($"[SignToolService] SignTool output: {output}");
                }
                
                // stderr is logged as an error even when the exit code is 0.
                if (!string.IsNullOrWhiteSpace(error))
                {
                    Logger.Error($"[SignToolService] SignTool error: {error}");
                }

                // Success here rests only on the exit code; no signature check follows inside this
                // method.
                if (exitCode == 0)
                {
                    Logger.Info($"[SignToolService] File signed successfully: {filePath}");
                    return SigningResult.Success(filePath, "File signed successfully.");
                }
                else
                {
                    // The message uses stderr when it has text and falls back to stdout otherwise.
                    var errorMessage = !string.IsNullOrWhiteSpace(error) ? error : output;
                    Logger.Error($"[SignToolService] SignTool failed with exit code {exitCode}: {errorMessage}");
                    return SigningResult.Failed($"SignTool failed with exit code {exitCode}: {errorMessage}");
                }
            }
            catch (TimeoutException ex)
            {
                Logger.Error(ex.Message);
                return SigningResult.Failed("Signing operation timed out.", ex);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                return SigningResult.Failed($"Error during signing: {ex.Message}", ex);
            }
        }

        /// <summary>
        /// Checks if a file is already signed
        /// </summary>
        public bool IsFileSigned(string filePath)
        {
            Logger.Info($"[SignToolService] Checking if file is signed: {filePath}");

            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
            {
                Logger.Info($"[SignToolService] File not found or path is empty");
                return false;
            }

            // CreateFromSignedFile reads the signer certificate embedded in the file and throws
            // for a file that has none, so reaching the check below means a certificate was read.
            try
            {
                // Use X509Certificate to check if file has a valid signature
                using (X509Certificate certificate = X509Certificate.CreateFromSignedFile(filePath))
                {
                    bool isSigned = certificate != null;
                    Logger.Info($"[SignToolService] File is signed: {isSigned}");
                    return isSigned;
                }
            }
            catch (Exception ex)
            {
                // Any failure to read a signature counts as unsigned; the exception text is logged
                // at Info level, not as an error.
                Logger.Info($"[SignToolService] File is not signed (exception: {ex.Message})");
                // File is not signed or certificate is invalid
                return false;
            }
        }

        /// <summary>
        /// Gets the path to SignTool.exe
        /// </summary>
        public string GetSignToolPath()
        {
            // When the resolver throws because signtool.exe is missing, this log line is skipped
            // and the exception goes to the caller.
            var path = SignToolResolver.GetSignToolPath();
            Logger.Info($"[SignToolService] SignTool path resolved to: {path}");
            return path;
        }

        /// <summary>
        /// Checks if SignTool.exe is available
        /// </summary>
        public bool IsSignToolAvailable()
        {
            // The resolver catches its own exceptions, so this returns false rather than throwing.
            var available = SignToolResolver.IsSignToolAvailable();
            Logger.Info($"[SignToolService] SignTool available: {available}");
            return available;
        }

        /// <summary>
        /// Hides the certificate password in SignTool arguments before they are logged
        /// </summary>
        private static string MaskPassword(string arguments)
        {
            // Null or empty input is returned as it is.
            if (string.IsNullOrEmpty(arguments))
            {
                return arguments;
            }

            // The regex finds /p, in any case, at the start or after whitespace and followed by
            // whitespace, and swaps the next token (a quoted string or a run of non-space
            // characters) for ****. Example: /f a.pfx /p "my secret" /fd sha256 becomes /f a.pfx
            // /p **** /fd sha256; /pa is left alone.
            return Regex.Replace(arguments, @"(?<=^|\s)(/p\s+)(""[^""]*""|\S+)", "$1****", RegexOptions.IgnoreCase);
        }
    }
}
