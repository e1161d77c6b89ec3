/*
 * Supplies the SDK location, log folder and product details that StartSdk passes to the SDK.
 * Edition and version are fixed strings, while the build number is read from the entry assembly's
 * file version.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Welrotec.PatchPublisher.Infra;

namespace Welrotec.PatchPublisher.UsageTracker
{
    public static class TrackingHelper
    {
        private static FileVersionInfo GetVersionInfo()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
        }

        internal static string GetSdkPath()
        {
            return AppLocator.UsageSdkLocation;
        }

        internal static string GetLogPath()
        {
            // Creates the folder first (a no-op if it already exists) so the SDK has somewhere to
            // write.
            Directory.CreateDirectory(AppLocator.UsageConfigLocation);
            return AppLocator.UsageConfigLocation;
        }

        internal static string GetProductEdition()
        {
            return "SVM Patch Publisher";
        }


        internal static string GetProductVersion()
        {
            return "7.33";
        }

        internal static string GetProductBuildNumber()
        {
            return GetVersionInfo().FilePrivatePart.ToString();
        }
    }
}
