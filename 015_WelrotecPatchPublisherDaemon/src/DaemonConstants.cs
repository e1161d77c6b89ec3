/*
 * Central constants for the daemon: service and event names, endpoint URIs, installer type labels,
 * working directories and the timing bounds used by the configuration's poll settings. Some values
 * are read from the assembly at run time. Version and AgentVendor come from assembly attributes,
 * and SvmAppDir comes from the assembly location.
 */
using System;
using System.IO;
using System.Reflection;
using Welrotec.PatchPublisher.Core.Model;

namespace Welrotec.PatchPublisher.Daemon
{
    public static class DaemonConstants
    {
        public const string UriScheme = "welrotec-svm-patch-daemon";
        public const string CloudSvmApiUrl = "https://svm.patchvendor.example";
        public const string HostName = "dl.patchdownloads.example";
        public const string Csia = "CSIA";
        public const string SchemeName = "file";
        public const string EventLogName = "Welrotec SVM Patch";
        public const string EventSourceName = "Welrotec Patch Publisher Daemon";
        /// <summary>
        /// int.MaxValue, which is 2,147,483,647 bytes, stored as a long.
        /// </summary>
        public const long MaxDownloadBytes = int.MaxValue;
        public const string ServiceName = "Welrotec Patch Publisher Daemon";
        public const string UserAgent = "Software Vulnerability Manager Patch Daemon";

        public const string AgentProductId = "29837";
        public const string AgentPackageName = "Deployment package for Software Vulnerability Manager Scan Agent";
        public const string AgentProductName = "Software Vulnerability Manager Scan Agent";

        public const string WsusVendorOverride = "Galmevik";

        public const string WsusProductOverride = "Welrotec Packages";

        /// <summary>
        /// DaemonConfig.SvmApiUri uses this as its initialiser.
        /// </summary>
        public static readonly Uri CloudSvmApiUri = new Uri(CloudSvmApiUrl);
        public static readonly Uri TestSvmApiUri = new Uri("https://svmapi:8080/");

        /// <summary>
        /// Joins a literal "&lt;CommonApplicationData&gt;" segment with backslashes and does not
        /// resolve it. SvmUserDir, by contrast, resolves the real folder path.
        /// </summary>
        public static readonly string DefaultLogFile = string.Join("\\",
            "<CommonApplicationData>",
            "Welrotec Software",
            "SVM Patch",
            "svmpatch.log");

        public const string WsusCustomPackage = "Custom Package";
        public const string WiseScriptInstaller = "WiseScript Installer";
        public const string InnoSetupInstaller = "Inno Setup Installer";
        public const string NullsoftInstaller = "Nullsoft Installer";
        public const string WiXBurnInstaller = "WiX Burn Installer";
        public const string Advanced = "Advanced Installer";
        public const string Legacy = "Legacy Installer";
        public const string InstallShieldInstaller = "InstallShield Installer";
        public const string SuiteInstallShieldInstaller = "InstallShield Suite Installer";
        public const string InstallScriptInstaller = "InstallScript Installer";
        public const string InstallAnywhereInstaller = "InstallAnywhere Installer";

        /// <summary>
        /// Read from AssemblyFileVersionAttribute on every access. DaemonConfig.Load passes it to
        /// new Version, so it has to parse as a version there.
        /// </summary>
        public static string Version
        {
            get { return typeof(DaemonConstants).Assembly.GetCustomAttribute<AssemblyFileVersionAttribute>().Version; }
        }

        /// <summary>
        /// Returns a fresh GUID on each read, formatted as 32 hex digits without hyphens ("N"
        /// format).
        /// </summary>
        internal static string NewId {  get { return Guid.NewGuid().ToString("N"); } }

        public static string AgentVendor
        {
            get { return typeof(DaemonConstants).Assembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company; }
        }

        public static readonly TimeSpan CacheExpiry = TimeSpan.FromDays(15);

        public static string SvmUserDir
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Welrotec Software", "SVM Patch"); }
        }

        public static string SvmAppDir
        {
            get { return Path.GetDirectoryName(typeof(DaemonConstants).Assembly.Location); }
        }
        /// <summary>
        /// These three paths are computed once, when the class initialises, from SvmUserDir. They
        /// are not readonly, so they can be reassigned.
        /// </summary>
        public static string SvmCacheDir = Path.Combine(SvmUserDir, "SVMPatch Cache");
        public static string SvmPackageDir = Path.Combine(SvmUserDir, "SVMPatch Package");
        public static string SvmSignDir = Path.Combine(SvmUserDir, "SVMPatch IO");

        internal const string IntuneMigrationStarted = "All Local Intune connections migration started";
        internal const string IntuneMigrationCompleted = "All Local Intune connections migrated to server";
        internal const string IntuneMigrationFailed = "Local Intune connections migration failed";
        /// <summary>
        /// Format template with four placeholders: {0} is the prefix before the path, and {1} to
        /// {3} fill the guid, uid and _dc query values.
        /// </summary>
        internal static string SaveIntuneConnectionToSvmUriTemplate = "{0}/sccm/api/?action=patch_daemon&which=distribution_connection&ver=7.33&guid={1}&uid={2}&ui=svmpp&_dc={3}";
        /// <summary>
        /// DaemonConfig's poll-period setters clamp anything below 5 seconds or above 1 day to
        /// these bounds.
        /// </summary>
        public static readonly TimeSpan SvmMinPeriod = TimeSpan.FromSeconds(5);
        public static readonly TimeSpan SvmMaxPeriod = TimeSpan.FromDays(1);
        /// <summary>
        /// The constructor's default for SvmPollPeriod, 5 minutes.
        /// </summary>
        public static readonly TimeSpan SvmDefaultPollDelay = TimeSpan.FromMinutes(5);

        /// <summary>
        /// 1 hour, 10 minutes and 1 hour all lie inside the range of 5 seconds to 1 day.
        /// </summary>
        public static readonly TimeSpan Svm5xxPollDelay = TimeSpan.FromHours(1);
        public static readonly TimeSpan SvmDisabledPollDelay = TimeSpan.FromMinutes(10);
        public static readonly TimeSpan SvmDisabledPollDelayMax = TimeSpan.FromHours(1);

        public static string ErrorCode = "ErrorCode";
        public static string SvmResponseError = "Response error from SVM.";
        }
}
