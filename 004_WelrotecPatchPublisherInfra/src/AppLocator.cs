/*
 * Derives the file and folder paths the tool uses from the application's base directory, its
 * parent folder, or the user's local application data folder. Each property rebuilds its path on
 * every read, so nothing is cached. LicenseValidity holds two fixed license bounds.
 */
using System;
using System.IO;

namespace Welrotec.PatchPublisher.Infra
{
    public static class AppLocator
    {
        public static string AppLocation => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The parent of the base directory. It is null when the base directory is a drive root,
        /// and then UpgradeLocation's Path.Combine throws ArgumentNullException.
        /// </summary>
        public static string RootDirectory => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).Parent?.FullName;

        public static string LibsLocation => Path.Combine(AppLocation, "libs");

        public static string MetadataLocation => Path.Combine(AppLocation, "metadata");

        public static string UsageSdkLocation => Path.Combine(LibsLocation, "ruiSDK");

        public static string UsageConfigLocation => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PatchPublisher\\Usage");

        public static string PreferenceLocation => Path.Combine(MetadataLocation, ".preferences");

        public static string SettingsLocation => Path.Combine(AppLocation, "patchpublisher.json");

        public static string UpgradeLocation => Path.Combine(RootDirectory, "support\\upgrade.json");

        public static string SvmPatchToolUnInstaller => Path.Combine(LibsLocation, "oldupgradetool\\SVMPatchUninstaller.msi");

        public static string LogFileLocation => Path.Combine(AppLocation, "Welrotec.PatchPublisher.log");

    }

    /// <summary>
    /// Holds two fixed bounds, and each read builds a new DateTime.
    /// </summary>
    public class LicenseValidity
    {
        public static DateTime StartDate => new DateTime(2020, 5, 1);

        public static DateTime EndDate => new DateTime(2020, 12, 31);
    }

}
