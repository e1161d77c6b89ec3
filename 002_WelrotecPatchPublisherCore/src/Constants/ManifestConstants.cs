/*
 * Groups the XML element and attribute names of an app package manifest (AppxManifest.xml) into
 * nested static classes, one per manifest section. Code that reads or edits a manifest can use
 * these names instead of string literals.
 */
namespace Welrotec.PatchPublisher.Core.Constants
{
    public static class ManifestConstants
    {
        /// <summary>
        /// The manifest file name, next to a generic "can not be null" message and the root element
        /// name "Package".
        /// </summary>
        public static string AppxManifest = "AppxManifest.xml";
        public static string NullError = "can not be null";
        public static string Package = "Package";

        /// <summary>
        /// Attribute names on the Identity element. Name and Version also appear in other nested
        /// classes with the same values, grouped by the section they belong to.
        /// </summary>
        public static class IdentityConstants
        {
            public static string Identity = "Identity";
            public static string Name = "Name";
            public static string Publisher = "Publisher";
            public static string Version = "Version";
            public static string ProcessorArchitecture = "ProcessorArchitecture";
            public static string ResourceId = "ResourceId";
        }

        public static class ResourceConstants
        {
            public static string Resources = "Resources";
            public static string Language = "Language";
        }

        public static class PropertyConstants
        {
            public static string Properties = "Properties";
        }

        /// <summary>
        /// Only this class uses const for some members. Const values are copied into calling
        /// assemblies when those are compiled, so callers must be rebuilt if a const changes.
        /// Unlike static fields, consts can be used as switch case labels and attribute arguments.
        /// </summary>
        public static class DependencyConstants
        {
            public const string Name = "Name";
            public const string Version = "Version";
            public const string DriverDependency = "DriverDependency";
            public const string DriverConstraint = "DriverConstraint";
            public const string OSPackageDependency = "OSPackageDependency";
            public const string MainPackageDependency = "MainPackageDependency";
            public const string TargetDeviceFamily = "TargetDeviceFamily";
            /// <summary>
            /// Dependencies stays a static field, so unlike the const names above it is read at run
            /// time.
            /// </summary>
            public static string Dependencies = "Dependencies";
        }
        public static class CapabilityConstants
        {
            public static string Capabilities = "Capabilities";
            public static string Name = "Name";
            public static string Device = "Device";
            public static string Id = "Id";
        }
        public static class ApplicationConstants
        {
            public static string Applications = "Applications";
            public static string Name = "Name";
            public static string Id = "Id";
        }
        public static class VisualElementsConstants
        {
            public static string VisualElements = "VisualElements";
            public static string ShowNameOnTiles = "ShowNameOnTiles";
            public static string Id = "Id";
        }
        public static class ExtensionConstants
        {
            public static string Extensions = "Extensions";
            public static string Category = "Category";
            public static string ServerName = "ServerName";
            public static string Alias = "Alias";
            public static string Executable = "Executable";
            public static string Id = "Id";
            public static string VersionNumber = "VersionNumber";
            public static string Path = "Path";
            public static string MigrationProgIds = "MigrationProgIds";
            public static string InfoTip = "InfoTip";
            public static string SupportedFileTypes = "SupportedFileTypes";
        }
        /// <summary>
        /// The field name differs from its value: the element it names is
        /// "ApplicationContentUriRules".
        /// </summary>
        public static class ContentUriConstants
        {
            /// <summary>
            /// Go by the value when matching manifest XML, not by the field name.
            /// </summary>
            public static string ContentUriElements = "ApplicationContentUriRules";
        }
    }
}
