/*
 * Holds AdminService entity set names and OData system query option names for building request
 * URIs, all internal, so only this assembly sees them. The options keep their leading $, as an
 * OData query string needs.
 */
namespace ConfigManagerPlugin
{
    /// <summary>
    /// Constants for AdminService URI paths
    /// </summary>
    public static class UriConstants
    {
        // AdminService entity types
        internal const string Applications = "Applications";
        internal const string DeploymentTypes = "DeploymentTypes";
        internal const string ContentLocations = "ContentLocations";
        internal const string Packages = "Packages";
        internal const string Sites = "Sites";
        internal const string Collections = "Collections";
        internal const string DistributionPoints = "DistributionPoints";

        // AdminService $metadata endpoint
        internal const string Metadata = "$metadata";
        
        // OData query options
        internal const string Filter = "$filter";
        internal const string Select = "$select";
        internal const string Expand = "$expand";
        internal const string OrderBy = "$orderby";
        internal const string Top = "$top";
        /// <summary>
        /// Used together with Top, pages a result, so $skip=100&amp;$top=50 returns items 101 to
        /// 150.
        /// </summary>
        internal const string Skip = "$skip";
    }
}
