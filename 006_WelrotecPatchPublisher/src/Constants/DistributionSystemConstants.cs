namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// DistributionSystemConstants
    /// </summary>
    public static class DistributionSystemConstants
    {
        /// <summary>
        /// Connections
        /// </summary>
        public const string Connections = "Connections";

        /// <summary>
        /// DistributionSystems
        /// </summary>
        public const string DistributionSystems = "Distribution Systems";

        /// <summary>
        /// Intune
        /// </summary>
        public const string Intune = "Intune";

        /// <summary>
        /// ConfigMgr
        /// </summary>
        public const string ConfigMgr = "ConfigMgr";

        /// <summary>
        /// WorkspaceOne
        /// </summary>
        public const string WorkspaceOne = "Ws1";

        /// <summary>
        /// Wsus
        /// </summary>
        public const string Wsus = "Wsus";
        /// <summary>
        /// RSAT update Service Dll name
        /// </summary>
        public const string RSATUpdateServiceDllName = "Microsoft.UpdateServices.Administration";

        /// <summary>
        /// DefaultConfigMgrConnectionName
        /// </summary>
        public const string DefaultConfigMgrConnectionName = "ConfigManager Connection 1";

        /// <summary>
        /// MandatoryValidationMessage
        /// </summary>
        public const string MandatoryValidationMessage = "{0} cannot be empty!";

        /// <summary>
        /// MinimumThreeDidgitMessage
        /// </summary>
        public const string MinimumThreeDidgitMessage = "{0} cannot be less then 3 letters!";

        /// <summary>
        /// IntuneIsIncludedFieldName
        /// </summary>
        public const string IntuneIsIncludedFieldName = "IsIncluded";

        /// <summary>
        /// IntuneAllDevicesGroupName
        /// </summary>
        public const string IntuneAllDevicesGroupName = "All Devices";

        /// <summary>
        /// IntuneAllUsersGroupName
        /// </summary>
        public const string IntuneAllUsersGroupName = "All Users";

        /// <summary>
        /// IntuneAvailability
        /// </summary>
        public const string IntuneAvailability = "As soon as possible";

        /// <summary>
        /// IntuneInstallationDeadline
        /// </summary>
        public const string IntuneInstallationDeadline = "As soon as possible";

        /// <summary>
        /// IntuneAssignmentDeleteTitle
        /// </summary>
        public const string IntuneAssignmentDeleteTitle = "Delete group?";

        /// <summary>
        /// IntuneAssignmentDeleteConfirmation
        /// </summary>
        public const string IntuneAssignmentDeleteConfirmation = "Are you sure you want to delete this group?";

        /// <summary>
        /// IntuneConnectionDetailsMissing
        /// </summary>
        public const string IntuneConnectionDetailsMissing = "Connection details missing";

        /// <summary>
        /// IntuneAssignmentErrorMessage
        /// </summary>
        public const string IntuneAssignmentError = "Either Invalid secrets or no assignment groups are associated. Please check logs for more details.";

        /// <summary>
        /// IntuneAssignmentNoResutlsFound
        /// </summary>
        public const string IntuneAssignmentNoResutlsFound = "No results found";
    }
}
