/*
 * Holds the fixed values the plugin shares: media types, a registry path, relative Tanium REST
 * paths (some are format strings with a {0} slot), and the names, texts and limits used when
 * content sets, software packages and deployments are built. Nothing here runs; other classes read
 * these values.
 */
namespace TaniumPlugin
{
    internal static class Constants
    {
        internal static class UriConstants
        {
            internal const string TaniumXmlNamespace = "http://www.air-watch.com/servicemodel/resources";
            internal const string AcceptTypeJson = "application/json";
            internal const string AcceptTypePlainText = "text/plain";
            internal const string AcceptTypeMSDownload = "application/x-msdownload";
            internal const string AcceptTypeXml = "application/xml";
            internal const string AcceptTypeOctet = "application/octet-stream";
            internal const string PackageInformation = "PackageInformation";
            internal const string ModelsSupported = "SupportedModels";
            
            #region SVM Registry keys
            /// <summary>
            /// Verbatim string ending in a backslash, so appending a subkey name gives a full path;
            /// WOW6432Node is the 32-bit registry view on 64-bit Windows.
            /// </summary>
            internal const string RegistryValueConstant = @"HKLM\SOFTWARE\WOW6432Node\Secunia\Updates\Installed\";
            #endregion

            #region Tanium API
            /// <summary>
            /// Despite its name, this points at the session validation endpoint.
            /// </summary>
            internal static string SystemInfoTemplate = "/api/v2/session/validate";

            /// <summary>
            /// Format string whose {0} slot must be filled through string.Format before use;
            /// CreateTempFile below is the same path without that last segment.
            /// </summary>
            internal static string UploadTempFile = @"/plugin/products/deploy/v1/tempfiles/{0}";

            internal static string CreateTempFile = @"/plugin/products/deploy/v1/tempfiles";

            internal static string CreateSoftwarePackage = "plugin/products/deploy/v1/software-packages";

            /// <summary>
            /// Same path as CreateSoftwarePackage with a validateOnly=true query appended.
            /// </summary>
            internal static string ValidateCreateSoftwarePackage = "plugin/products/deploy/v1/software-packages?validateOnly=true";

            internal static string CreateDeployment = "plugin/products/deploy/v1/deployments";

            /// <summary>
            /// to check whether the given content set was already available
            /// </summary>
            internal static string GetContentSetByName = @"/api/v2/content_sets/by-name/{0}";

            internal static string PostContentSet = "/api/v2/content_sets";

            /// <summary>
            /// Format string; {0} takes the software package id.
            /// </summary>
            internal static string SoftwarePackageById = @"/plugin/products/deploy/v1/software-packages/{0}";

            internal static string GetComputerGroups = "/api/v2/session/management_rights";           

            #endregion
        }

        internal static class AssignmentConstants
        {
            ///---Constants used for Assignment Step---///
            internal const string AppDeliveryMethod = "Auto";
            internal const string DefaultVendorName = "Welrotec";

            internal const string DefaultContentSetText = "Welrotec SVM";
            internal const string DefaultContentSetDescription = "Patches published by Software Vulnerability Manager";
            /// <summary>
            /// Concatenated at compile time, so the message quotes DefaultContentSetText, and
            /// renaming the content set changes this text too.
            /// </summary>
            internal const string ContentSetException = "Unable to find and create Content Set \"" + DefaultContentSetText + "\"";
            internal const string InvalidVendor = "unknown";
            internal const string DefaultSource = "Welrotec SVM Patch Publisher";
            internal const string DistributionName = "SVM Assignment";
            /// <summary>
            /// Anchored with ^ and $, so the regex matches only a name equal to the whole pattern,
            /// not one that merely contains it.
            /// </summary>
            internal const string FilterValueForAgentDeployment = "^Welrotec Software Corporate Software Inspector Agent$";
            internal const int MaxLoopIterationCount = 5;
            internal const int GetSoftwarePackageDetailsAPICallInterval = 60000;   // 1 Minute

            ///---Tanium specific constants---///
            internal const int InstallerDefaultDeferralInterval = 2;            // by default days.
            /// <summary>
            /// Format strings: for example, string.Format(SPSInstallCommandLinePrefix, "/s") yields
            /// "sps.exe /s".
            /// </summary>
            internal const string SilentInstall = "Silent Install {0}";
            internal const string SPSInstallCommandLinePrefix = "sps.exe {0}";
        }
    }
}
