/*
 * All setters are private, so a result is built only through the static factories. Each factory
 * fixes Status and fills only the fields that fit that outcome.
 */
using System;

namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    /// <summary>
    /// Outcome of signing one file or package.
    /// </summary>
    public class SigningResult
    {
        public SigningStatus Status { get; private set; }

        public string Message { get; private set; }

        public string FilePath { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// AlreadySigned counts as success, so callers go on with a file that was signed earlier.
        /// Warning, Skipped and Failed do not count as success.
        /// </summary>
        public bool IsSuccess => Status == SigningStatus.Success || Status == SigningStatus.AlreadySigned;

        public static SigningResult Success(string filePath, string message) =>
            new SigningResult { Status = SigningStatus.Success, FilePath = filePath, Message = message };

        /// <summary>
        /// Failed, Warning and Skipped leave FilePath null, so only Success and AlreadySigned
        /// results carry a path.
        /// </summary>
        public static SigningResult Failed(string message, Exception exception = null) =>
            new SigningResult { Status = SigningStatus.Failed, Message = message, Exception = exception };

        public static SigningResult Warning(string message) =>
            new SigningResult { Status = SigningStatus.Warning, Message = message };

        public static SigningResult Skipped(string message) =>
            new SigningResult { Status = SigningStatus.Skipped, Message = message };

        public static SigningResult AlreadySigned(string filePath) =>
            new SigningResult { Status = SigningStatus.AlreadySigned, FilePath = filePath, Message = "File is already signed." };
    }
}
