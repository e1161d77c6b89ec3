/*
 * Defines the shared folder locations: a per-machine data folder under CommonApplicationData, the
 * folder holding this assembly, and the cache and signing I/O folders beneath the data folder. The
 * two fields are computed once, when the type is first used.
 */
using System.IO;

namespace Welrotec.PatchPublisher.Controller.Signing
{
    public static class SignConstants
    {
        public static string SvmUserDir
        {
            get
            {
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                                    @"Welrotec Software\SVM Patch");
            }
        }
        public static string SvmAppDir
        {
            get
            {
                return Path.GetDirectoryName(typeof(SignConstants).Assembly.Location);
            }
        }
        public static string SvmCacheDir = Path.Combine(SignConstants.SvmUserDir, "SVMPatch Cache");
        public static string SvmSignDir = Path.Combine(SignConstants.SvmUserDir, "SVMPatch IO");
    }
}
