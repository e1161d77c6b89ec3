/*
 * Encrypts an app's package into a temporary file and describes it for upload; also provides a
 * helper that blocks on async work, and constants for Graph sign-in and request paths.
 * GetMobileAppContentFile returns a context that carries the content-file record, the encryption
 * info and the temp path. The later upload steps read all three, so the temp file must stay on
 * disk until the upload ends.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using IntuneMacPlugin.AzureStorage;
using Microsoft.Graph;

namespace IntuneMacPlugin
{
    public class AppContentFileCreator
    {
        public static MobileAppContentFileContext GetMobileAppContentFile(MobileLobApp mobileApp, string sourceFile, byte[] manifest)
        {
            // The temporary file sits in the folder that holds the running assembly, not in the
            // system temp folder. The path is joined with a backslash, so a FileName of "App.pkg"
            // gives a path ending in "\App.pkg_temp.bin".
            var encryptedTempFolder = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var tempFile = encryptedTempFolder + "\\" + mobileApp.FileName + "_temp.bin";
            var encryptFileInfo = new FileEncryptor().EncryptFile(sourceFile, tempFile);
            // Size is the source file's length and SizeEncrypted is the temp file's length, both
            // read after encryption has written the temp file.
            var unencryptedSize = new System.IO.FileInfo(sourceFile).Length;
            var encryptedSize = new System.IO.FileInfo(tempFile).Length;
            var mobileAppContentFile = new MobileAppContentFile
            {
                Name = mobileApp.FileName,
                Size = unencryptedSize,
                SizeEncrypted = encryptedSize,
                Manifest = manifest
            };
            return new MobileAppContentFileContext(mobileAppContentFile, encryptFileInfo, tempFile);
        }
    }

    public class MobileAppContentFileContext
    {
        /// <summary>
        /// With this constructor, TempFilePath and FileEncryptionInfo stay null.
        /// </summary>
        public MobileAppContentFileContext(MobileAppContentFile mobileAppContentFile)
        {
            MobileAppContentFile = mobileAppContentFile;
        }

        public MobileAppContentFileContext(MobileAppContentFile mobileAppContentFile, FileEncryptionInfo fileEncryptionInfo, string tempFilePath)
        {
            TempFilePath = tempFilePath;
            MobileAppContentFile = mobileAppContentFile;
            FileEncryptionInfo = fileEncryptionInfo;
        }
        public string TempFilePath { get; }
        public MobileAppContentFile MobileAppContentFile { get; }
        public FileEncryptionInfo FileEncryptionInfo { get; }
    }

    public static class AsyncExecutor
    {
        /// <summary>
        /// The default scheduler runs the delegate on the thread pool, away from any
        /// synchronization context of the caller, so blocking on it below does not wait on a
        /// context the task itself needs.
        /// </summary>
        private static readonly TaskFactory TaskFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);
        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            try
            {
                // Unwrap turns the Task<Task<TResult>> from StartNew into the inner task.
                // GetResult then blocks the calling thread and rethrows the first inner exception
                // rather than an AggregateException.
                return TaskFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }


    internal static class Constants
    {
        /// <summary>
        ///URI of the Graph API
        /// </summary>
        public const string BaseUri = "https://graph.microsoft.com/beta";

        /// <summary>
        /// Authority Uri config value.
        /// </summary>
        internal const string AadInstance = "https://login.microsoftonline.com/{0}";

        /// <summary>
        /// Resource authority config value.
        /// </summary>
        internal const string Resource = "https://graph.microsoft.com";

        /// <summary>
        /// For AAD Error response
        /// </summary>
        public static Dictionary<string, string> AuthErrorMap = new Dictionary<string, string>
        {
            {"700016","Specified client id is invalid. Check logs for more details."},
            {"90002", "Specified tenant is invalid. Check logs for more details."},
            {"invalid_tenant", "Specified tenant is invalid. Check logs for more details."},
            {"7000215", "Specified client secret is invalid. Check logs for more details."},
            {"client_id_must_be_guid", "Specified client id is invalid. Check logs for more details."}
        };
        public const string ExtractDirectory = "Extract";
        /// <summary>
        /// Path segments and type names used when building Graph requests for macOS apps, plus the
        /// permission scope to request.
        /// </summary>
        public static class UriConstants
        {
            internal const string ContentVersions = "contentVersions";
            internal const string Files = "files";
            internal const string Commit = "commit";
            internal const string Categories = "categories";
            internal const string Ref = "$ref";
            internal const string oDataType = "#microsoft.graph.macOSLobApp";
            internal const string MinimumSupportedOSoDataType = "microsoft.graph.macOSMinimumOperatingSystem";
            internal const string AadInstance = "https://login.microsoftonline.com/{0}";
            internal const string Resource = "https://graph.microsoft.com";
            internal static readonly string[] Scopes = { "DeviceManagementApps.ReadWrite.All" };
        }
    }
}
