/*
 * Composes Graph request addresses for one macOS LOB app from the device app management request
 * URL. Each content method appends one segment to the address the previous one returns: content
 * versions, then a version's files, then one file, then its commit. Category addresses hang
 * straight off deviceAppManagement.
 */
using Microsoft.Graph;

namespace IntuneMacPlugin.BetaGraphApi
{
    /// <summary>
    /// Addresses of one app's content: contentVersions, files, commit (under the app's type segment,
    /// e.g. .../mobileApps/{id}/microsoft.graph.macOSLobApp/contentVersions), and its categories.
    /// </summary>
    public class BetaGraphApiUriBuilder
    {
        private readonly MobileLobApp application;
        private readonly string deviceAppManagementUri;

        public BetaGraphApiUriBuilder(MobileLobApp application, IDeviceAppManagementRequestBuilder deviceAppManagement)
        {
            this.application = application;
            // Every trailing slash is cut, so each joined address has exactly one slash between
            // its parts.
            deviceAppManagementUri = deviceAppManagement.RequestUrl.TrimEnd('/');
        }

        private string AppTypeUri
        {
            get
            {
                // An app with no OData type falls back to the constant. TrimStart drops the
                // leading '#', so '#microsoft.graph.macOSLobApp' becomes the path segment
                // 'microsoft.graph.macOSLobApp'.
                var type = string.IsNullOrEmpty(application.ODataType) ? Constants.UriConstants.oDataType : application.ODataType;
                return $"{deviceAppManagementUri}/mobileApps/{application.Id}/{type.TrimStart('#')}";
            }
        }

        public string BuildContentVersionUri() => $"{AppTypeUri}/{Constants.UriConstants.ContentVersions}";

        public string BuildFilesUri(string contentVersionId) => $"{BuildContentVersionUri()}/{contentVersionId}/{Constants.UriConstants.Files}";

        public string BuildFileUri(string contentVersionId, string fileId) => $"{BuildFilesUri(contentVersionId)}/{fileId}";

        public string BuildFileCommitUri(string contentVersionId, string fileId) => $"{BuildFileUri(contentVersionId, fileId)}/{Constants.UriConstants.Commit}";

        public string BuildCategoryUri(string categoryId) => $"{deviceAppManagementUri}/mobileAppCategories/{categoryId}";

        /// <summary>
        /// The app id comes from the argument rather than the builder's app, and there is no type
        /// segment.
        /// </summary>
        public string BuildAddAppCategoryUri(string mobileAppId) =>
            $"{deviceAppManagementUri}/mobileApps/{mobileAppId}/{Constants.UriConstants.Categories}/{Constants.UriConstants.Ref}";
    }
}
