namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// TrackingConstants
    /// </summary>
    public static class TrackingConstants
    {
        /// <summary>
        /// PatchPublisherViews
        /// </summary>
        public const string PatchPublisherViews = "SVM Patch Publisher Views";

        /// <summary>
        /// PatchPublisherActions
        /// </summary>
        public const string PatchPublisherActions = "SVM Patch Publisher Actions";

        /// <summary>
        /// ApplicationStarted
        /// </summary>
        public const string ApplicationStarted = "Tool Started";

        /// <summary>
        /// ApplicationClosed
        /// </summary>
        public const string ApplicationClosed = "Tool Closed";

        /// <summary>
        /// ToolSetting
        /// </summary>
        public const string ToolSetting = "Tool Setting";

        /// <summary>
        /// DistributionSystems
        /// </summary>
        public const string DistributionSystems = "Distribution Systems";

        /// <summary>
        /// PatchManagement
        /// </summary>
        public const string PatchManagement = "Patch Management";

        /// <summary>
        /// Applications
        /// </summary>
        public const string Applications = "Applications";

        /// <summary>
        /// TestConnection
        /// </summary>
        public const string TestConnection = "Test Connection";

        /// <summary>
        /// Open
        /// </summary>
        public const string Open = "Open";

        /// <summary>
        /// Save
        /// </summary>
        public const string Save = "Save";

        /// <summary>
        /// Upgrade
        /// </summary>
        public const string Upgrade = "ToolUpgrade";

        /// <summary>
        /// TestSvmConnection
        /// </summary>
        public const string TestSvmConnection = "Test SVM Connection";

        /// <summary>
        /// TestSSOAuthentication
        /// </summary>
        public const string TestSSOAuthentication = "SSO user authentication started";

        /// <summary>
        /// RedirectURLForSSOUser
        /// </summary>
        public const string RedirectURLForSSOUser = "Got Idp URL for Single Sign-On user";

        /// <summary>
        /// SSOAuthenticationStatus
        /// </summary>
        public const string SSOAuthenticationStatus = "Successfully authenticated SSO user and got token {0}";

        /// <summary>
        /// TestAdminStudioConnection
        /// </summary>
        public const string TestAdminStudioConnection = "Test AdminStudio Connection";

        /// <summary>
        /// SvmForceCheckIn
        /// </summary>
        public const string SvmForceCheckIn = "SVM Force CheckIn";

        /// <summary>
        /// RestartService
        /// </summary>
        public const string RestartService = "Restart Daemon service";

        /// <summary>
        /// Sign
        /// </summary>
        public const string Sign = "Sign";
    }
}
