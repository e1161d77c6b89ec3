/*
 * Shared string constants: package kind names, the .exe extension, two Intune scheduling texts
 * with identical values, and two internal static strings.
 */
namespace Welrotec.PatchPublisher.Core.Constants
{
    public static class Constants
    {
        public const string PORTABLE = "Portable";

        public const string LEGACY = "Legacy";

        public const string EXE_EXTENSION = ".exe";

        public const string MSI = "MSI";

        public const string IntuneAvailability = "As soon as possible";

        public const string IntuneInstallationDeadline = "As soon as possible";

        internal static string EmptyString = "";

        internal static string Eval = "Eval";
    }
}
