/*
 * Groups the constants the plugin shares: the XML namespace and content types for requests, the
 * package information setting keys, relative REST paths and defaults for app assignment. Paths
 * holding {0} or {1} are composite format templates, so callers must fill them with string.Format
 * in the order given.
 */
namespace WorkspaceOnePlugin
{
    internal static class Constants
    {
        internal static class UriConstants
        {
            internal const string WorkSpaceOneXmlNamespace = "http://www.air-watch.com/servicemodel/resources";
            internal const string AcceptTypeJson = "application/json";
            internal const string AcceptTypeXml = "application/xml";

            // Package Information Settings
            internal const string PackageInformation = "PackageInformation";
            internal const string ModelsSupported = "SupportedModels";

            // URI Templates
            internal static string SystemInfoTemplate = "/api/system/info";
            internal static string AllApplicationsTemplate = "/api/mam/apps/search";
            /// <summary>
            /// {0} takes the bundle ID, so formatting with "com.x" gives
            /// /api/mam/apps/search?bundleId=com.x.
            /// </summary>
            internal static string BundledApplicationsTemplate = "/api/mam/apps/search?bundleId={0}";
            internal static string ApplicationTemplate = "/api/mam/apps/internal/{0}";
            internal static string OrganizationGroupsTemplate = "/api/system/groups/search";
            /// <summary>
            /// {0} goes into the path and {1} into the organizationgroupid value, while name is
            /// always sent empty.
            /// </summary>
            internal static string AssignmentGroupsTemplate = "/api/mdm/groups/{0}/assignmentgroups?AssignmentType=0&name=&organizationgroupid={1}";
            /// <summary>
            /// {0} is the file name and {1} the organization group ID, inserted as given with no
            /// URL encoding here.
            /// </summary>
            internal static string UploadPackageTemplate = "/api/mam/blobs/uploadblob?filename={0}&organizationgroupid={1}&moduleType=Application";
            internal static string BeginInstallPackageTemplate = "/api/mam/apps/internal/begininstall";
            internal static string CreateApplicationTemplate = "/api/mam/apps/internal/application";
            internal static string ApplicationAssignmentRuleTemplate = "/api/mam/apps/{0}/assignment-rule";
        }

        internal static class AssignmentConstants
        {
            internal const string AppDeliveryMethod = "Auto";
            internal const string DistributionName = "SVM Assignment";
            internal const int InstallerDefaultDeferralInterval = 2;
        }
    }
}
