/*
 * Holds display labels for registry edit actions, registry hive root paths, and a file filter
 * pattern.
 */
namespace Welrotec.PatchPublisher.Core.Constants
{
    public class RegistryConstants
    {
        /// <summary>
        /// The field Add holds the label "New", not "Add".
        /// </summary>
        public const string Add = "New";
        public const string Import = "Import REG File";
        public const string Rename = "Rename";
        public const string Modify = "Modify";
        public const string Delete = "Delete";


        public const string HiveClassRoot = "HKEY_CLASSES_ROOT";
        /// <summary>
        /// These verbatim strings keep each backslash literal, so each path separator is a single
        /// backslash.
        /// </summary>
        public const string HiveClassRootReplacedPathRoot = @"HKEY_CLASSES_ROOT\REGISTRY\MACHINE\SOFTWARE\Classes";
        public const string HiveClassRootUser = @"HKEY_CLASSES_ROOT\REGISTRY\USER";
        public static string Registry = "Registry";

        public static string User = "User";

        public static string UserClasses = "UserClasses";

        /// <summary>
        /// A wildcard pattern, in the form IFileService.GetFilesByType takes as its filter.
        /// </summary>
        public static string DatFilter = "*.dat";

    }
}
