namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>What single sign-on through the SVM web app looks for.</summary>
    public static class Constants
    {
        /// <summary>The title of the SVM web app's page once the user has signed in.</summary>
        public const string SVMWebAppTitle = "Software Vulnerability Manager";

        /// <summary>The address (below the web app's, {0}) that hands the signed-in session's token out.</summary>
        public const string GetDaemonLoginTokenUriTemplate = "{0}csi/api/?action=get_pp_token";

        /// <summary>A GUID in an address.</summary>
        public const string GuidIdRegexPattern = "[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}";

        /// <summary>The web app's address: scheme, host and port, with the closing slash.</summary>
        public const string GetApplicationUriPattern = "^https?://[^/]+/";
    }
}
