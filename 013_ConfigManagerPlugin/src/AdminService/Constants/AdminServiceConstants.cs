/*
 * Holds AdminService request paths and the numeric codes for collection types, deployment actions
 * and offer types. Each path starts with a slash and has no host, so it must be appended to the
 * server's base address. The $metadata path uses the versioned v1.0 route, and the others use the
 * wmi route that names WMI classes.
 */
namespace ConfigManagerPlugin.AdminService.Constants
{
    /// <summary>
    /// Constants for AdminService API paths, query parameters, and resource types
    /// </summary>
    public static class AdminServiceConstants
    {
        // API Endpoints
        public const string MetadataEndpoint = "/AdminService/v1.0/$metadata";
        /// <summary>
        /// Names a method, GetSiteID, on a WMI class rather than a class itself.
        /// </summary>
        public const string SiteIdEndpoint = "/AdminService/wmi/SMS_Identification.GetSiteID";
        public const string ApplicationEndpoint = "/AdminService/wmi/SMS_Application";
        public const string CollectionEndpoint = "/AdminService/wmi/SMS_Collection";
        public const string AssignmentEndpoint = "/AdminService/wmi/SMS_ApplicationAssignment";
        public const string DistributionPointEndpoint = "/AdminService/wmi/SMS_DistributionPointInfo";
        public const string DistributionPointGroupEndpoint = "/AdminService/wmi/SMS_DistributionPointGroup";
        public const string ContentPackageEndpoint = "/AdminService/wmi/SMS_ContentPackage";
        
        // Collection Types
        public const int UserCollectionType = 1;
        public const int DeviceCollectionType = 2;
        
        // Deployment Actions
        public const int InstallAction = 2;
        public const int UninstallAction = 3;
        
        // Offer Types
        public const int RequiredOfferType = 0;
        public const int AvailableOfferType = 2;
    }
}
