/*
 * Preference data: a first-run flag and a BuildPreference holding output and temp folder paths.
 * The BuildPreference is created with each Preferences, so it starts non-null.
 */
using Welrotec.PatchPublisher.Core.CustomAttributes;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Utilities;
using Microsoft.Win32;

namespace Welrotec.PatchPublisher.Core.Preference
{
    public class Preferences
    {
        public bool IsFirstRun { get; set; }

        public BuildPreference BuildPreference { get; set; } = new BuildPreference();
    }

    public class BuildPreference
    {
        public string OutputFileLocation { get; set; }

        public string TempLocation { get; set; }
    }
}
