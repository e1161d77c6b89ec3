/*
 * Holds fixed log text for application creation, content distribution, publishing, errors and
 * AdminService connection steps. Entries with {0} or {1} are composite format strings that need
 * string.Format with that many arguments, and the rest are logged as they stand.
 */
namespace ConfigManagerPlugin
{
    /// <summary>
    /// Constants for log messages
    /// </summary>
    public static class LogConstants
    {
        // Application creation messages
        public const string CreateNewApp = "Creating application in SCCM ConfigManager.";
        public const string CreateNewDeploymentType = "Creating deployment type.";
        
        // Content management messages
        public const string PrepareContentFiles = "Preparing content files for distribution.";
        public const string CopyContentToShare = "Copying content to network share.";
        public const string CreateContentLocation = "Creating content location entry.";
        public const string DistributeContent = "Distributing content to distribution points.";
        /// <summary>
        /// Takes one argument, the place the content reached, as in
        /// string.Format(ContentDistributedPath, path).
        /// </summary>
        public const string ContentDistributedPath = "Content successfully distributed to {0}.";
        
        // Publishing process messages
        public const string CommitApplication = "Committing application configuration.";
        public const string WaitForDistribution = "Waiting for content distribution to complete.";
        public const string UpdateApplicationProperties = "Updating application properties.";
        public const string PostPublishCleanup = "Cleaning up temporary resources.";
        public const string PublishCompleted = "Publish to SCCM completed successfully.";
        
        // Error and status messages
        public const string UpdatingApp = "Application already exists. Updating the application details.";
        public const string RollbackApplication = "Rolling back the created application.";
        /// <summary>
        /// Takes the success count and then the total, so 3 and 5 give "Published 3 of 5
        /// applications successfully."
        /// </summary>
        public const string PublishStatMessage = "Published {0} of {1} applications successfully.";
        /// <summary>
        /// Takes one argument naming the skipped package, and TypeNotSupported likewise takes the
        /// package type.
        /// </summary>
        public const string SkipPublish = "Skipping publish for unsupported package: {0}.";
        public const string TypeNotSupported = "Package type {0} not supported.";
        public const string PublishingAppToSCCM = "Publishing application(s) to SCCM ConfigManager.";
        /// <summary>
        /// Starts with a tab character, which indents it in plain-text output, and takes the
        /// application as its one argument.
        /// </summary>
        public const string PublishingApplication = "\tPublishing {0} application to SCCM.";
        
        // AdminService-specific messages
        public const string TestingConnection = "Testing connection to SCCM AdminService.";
        public const string ConnectionSuccessful = "Successfully connected to SCCM AdminService.";
        public const string RetrievingSiteInfo = "Retrieving site information from SCCM.";
        public const string ValidatingCredentials = "Validating SCCM credentials.";
        
        // Network and authentication messages
        public const string CreatingDirectory = "Creating directory structure: {0}";
        /// <summary>
        /// Takes the share path as its one argument, in the same way that CreatingDirectory takes
        /// the directory path.
        /// </summary>
        public const string NetworkAuthentication = "Authenticating to network share: {0}";
    }
}
