/*
 * Shared literal settings for the converter: labels, restart options, retry and timeout figures,
 * and the registry path templates used by the condition builders.
 */
namespace WorkspaceOneConverter
{
    internal static class Constants
    {
        internal const string Enterprise = "Enterprise";
        internal const string Desktop = "12";
        internal const string OnDemand = "OnDemand";
        internal const int DeviceRestartValue = 3;
        internal const string DoNotRestart = "DoNotRestart";
        internal const string ForceRestart = "ForceRestart";
        /// <summary>
        /// The units are in the names: the retry interval and the install timeout are both in
        /// minutes.
        /// </summary>
        internal const int RetryCount = 3;
        internal const int RetryIntervalInMinutes = 5;
        internal const int InstallTimeoutInMinutes = 60;
        internal const string Device = "DEVICE";
        internal const string DefiningCriteria = "DefiningCriteria";
        internal const int DesktopModelId = 83;
        internal const string DesktopModelName = "Desktop";
        internal const string Input = "INPUT";
        internal const string TempUnInstall = "uninstall.exe /s";
        /// <summary>
        /// The single {0} is filled by string.Format in GetResolvedRegistryPath. Any other brace
        /// added here would have to be doubled, or Format throws FormatException.
        /// </summary>
        internal const string RegistryPathTemplate = "HKLM\\Software\\Galmevik\\Updates\\Installed\\{0}";
        /// <summary>
        /// Same layout as RegistryPathTemplate with a Wow6432Node segment after Software, again
        /// with exactly one {0} slot.
        /// </summary>
        internal const string RegistryWow64PathTemplate = "HKLM\\Software\\Wow6432Node\\Galmevik\\Updates\\Installed\\{0}";
    }
}
