/*
 * Holds the string and numeric constants shared across the plugin: AdminService URI paths, the
 * site server port, message templates whose "{0}" is filled by string.Format, file extensions,
 * folder names, collection names and default install values. Two static classes each carry their
 * own copy of the HTTP status-to-message map and the mandatory-property text, and changing one
 * copy does not change the other. ExceptionExtensions turns HTTP failures into readable text by
 * looking up Constants.AuthErrorMap.
 */
using System.Collections.Generic;

namespace ConfigManagerPlugin
{
    public static class Constants
    {
        /// <summary>
        /// Paths are relative, with no scheme or host, so a caller must prefix the server address.
        /// </summary>
        public const string AdminServiceBaseUri = "/AdminService/v1.0";
        /// <summary>
        /// Equals AdminServiceBaseUri plus "/$metadata"; change both together if the base path
        /// moves.
        /// </summary>
        public const string AdminServiceMetadataUri = "/AdminService/v1.0/$metadata";
        
        // Port constants
        public const string SiteServerPort = "443";
        
        // Error Constants
        public const string AuthTokenError = "Error occured while acquiring auth token: {0}";
        /// <summary>
        /// Has no placeholder and starts in lower case, so it reads correctly only after a property
        /// name. ThrowExceptionIfNullorEmpty builds the same sentence inline rather than using this
        /// constant.
        /// </summary>
        public const string MandatoryPropertyError = "is a mandatory property and cannot be empty";
        
        // File and folder constants
        public const string ExtractDirectory = "Extract";
        /// <summary>
        /// ".sfx.exe" also ends in ".exe", so an EndsWith test against EXEFILEEXTENSION matches
        /// self-extracting files too. Test SFXEXEFILEEXTENSION first when the two must be told
        /// apart.
        /// </summary>
        public const string MSIFILEEXTENSION = ".msi";
        public const string EXEFILEEXTENSION = ".exe";
        public const string SFXEXEFILEEXTENSION = ".sfx.exe";
        public const string PS1FILEEXTENSION = ".ps1";
        public const string SZFILEEXTENSION = ".7z";
        public const string ZIPFILEEXTENSION = ".zip";
        public const string SCCMFOLDER = "SCCM";
        public const string CONFIGMGRFOLDER = "ConfigMgr";
        
        // HTTP error mapping
        public static Dictionary<string, string> AuthErrorMap = new Dictionary<string, string>
        {
            { "401", "Unauthorized access. Check credentials and permissions." },
            { "403", "Forbidden. Insufficient permissions to access AdminService." },
            { "404", "AdminService endpoint not found. Verify SCCM configuration." },
            { "500", "Internal server error. Check SCCM site server health." },
            { "503", "Service unavailable. AdminService may be temporarily down." }
        };

        // SCCM Constants
        public const string ApplicationsCollection = "Applications";
        /// <summary>
        /// Collection names as plain segment strings, to be joined after the AdminService base
        /// path.
        /// </summary>
        public const string DeploymentTypesCollection = "DeploymentTypes";
        public const string ContentLocationsCollection = "ContentLocations";
        public const string PackagesCollection = "Packages";
        public const string SitesCollection = "Sites";

        // Default Values
        public const string DefaultInstallProgram = "setup.exe /S";
        public const string DefaultUninstallProgram = "uninstall.exe /S";
        public const string DefaultDetectionMethod = "Registry";
        public const string DefaultArchitecture = "x64";
        /// <summary>
        /// Unit is minutes; convert it before passing it to an API that expects milliseconds or a
        /// TimeSpan.
        /// </summary>
        public const int DefaultTimeoutMinutes = 30;
    }

    /// <summary>
    /// Templates containing "{0}" expect exactly one argument in string.Format; those without it,
    /// such as MandatoryPropertyError, are appended to a name instead.
    /// </summary>
    public static class ErrorConstants
    {
        public const string ConnectionFailed = "Connection to SCCM AdminService failed: {0}";
        public const string ApplicationCreateFailed = "Failed to create application in SCCM: {0}";
        public const string DeploymentTypeCreateFailed = "Failed to create deployment type: {0}";
        public const string ContentCopyFailed = "Failed to copy content to network share: {0}";
        public const string AuthenticationFailed = "SCCM authentication failed: {0}";
        public const string InvalidSiteCode = "Invalid site code specified: {0}";
        public const string NetworkShareError = "Network share access error: {0}";
        public const string AdminServiceError = "AdminService operation failed: {0}";
        
        public const string MandatoryPropertyError = "is a mandatory property and cannot be empty";
        public const string PackageValidationError = "Package validation failed: {0}";
        public const string DistributionError = "Content distribution failed: {0}";
        
        /// <summary>
        /// Holds the same keys and texts as Constants.AuthErrorMap, but the HTTP message mapping in
        /// ExceptionExtensions reads the Constants copy, so edits here do not change the displayed
        /// messages.
        /// </summary>
        public static Dictionary<string, string> AuthErrorMap = new Dictionary<string, string>
        {
            { "401", "Unauthorized access. Check credentials and permissions." },
            { "403", "Forbidden. Insufficient permissions to access AdminService." },
            { "404", "AdminService endpoint not found. Verify SCCM configuration." },
            { "500", "Internal server error. Check SCCM site server health." },
            { "503", "Service unavailable. AdminService may be temporarily down." }
        };
    }
}
