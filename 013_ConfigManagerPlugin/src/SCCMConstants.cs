/*
 * Holds fixed values for building SCCM applications: type names, installer return codes, content
 * distribution settings, architecture strings and script deployment type settings.
 */
namespace ConfigManagerPlugin
{
    /// <summary>
    /// Constants for SCCM applications and publishing
    /// </summary>
    public static class SCCMConstants
    {
        // Application types
        public const string ApplicationType = "Application";
        public const string Win32ApplicationType = "Win32";
        public const string MSIApplicationType = "MSI";

        // Return codes for applications
        public const int SuccessReturnCode = 0;
        /// <summary>
        /// 3010 is the standard Windows Installer code for success with a reboot still needed, and
        /// 1641 is the code for success where the installer started the reboot.
        /// </summary>
        public const int SuccessRebootReturnCode = 3010;
        public const int HardRebootReturnCode = 1641;
        /// <summary>
        /// 1618 is the standard Windows Installer code for another installation already in
        /// progress, so a later retry can succeed.
        /// </summary>
        public const int RetryReturnCode = 1618;
        
        // Content distribution
        public const string ContentSourceType = "Package";
        public const string DistributionPriority = "Normal";
        public const bool EnableBinaryDeltaReplication = true;
        public const bool EnableBranchCache = true;
        
        // Architecture string
        public const string x86Architecture = "x86";
        public const string x64Architecture = "x64";
        /// <summary>
        /// Joins the two values above with a comma and no space.
        /// </summary>
        public const string AllArchitectures = "x86,x64";
        
        // Script installer types
        public const string InstallTechnology = "Script";
        public const string MSIInstallTechnology = "MSI";
        public const string ExecutionContext = "System";
        public const string LogonRequirement = "OnlyWhenNoUserLoggedOn";
        public const string UserInteractionMode = "Hidden";
        public const string RegistryDetection = "Registry";
        public const string FileSystemDetection = "FileSystem";
        public const string MSIProductCodeDetection = "MSIProductCode";
        public const string ScriptDetection = "Script";
    }
}
