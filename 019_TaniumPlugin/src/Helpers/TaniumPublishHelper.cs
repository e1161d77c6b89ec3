/*
 * Wraps the Tanium REST calls used by the publisher. Most methods build a RestHelper from the
 * connection data, call one endpoint URI taken from that data, and turn a thrown exception into an
 * error Response (or false) instead of letting it escape. GetSystemInfo serves as a connection
 * check that also requires a content set, which GetContentSetId and GetContentSetDetail find by
 * its default name or create. File upload first sizes and hashes the local file, asks the server
 * for a temporary file id, and then uploads to a URI built from that id. The helper keeps no state
 * besides the connection data, but TryUploadFile writes size, file id and hash back into the
 * caller's data object.
 */
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using TaniumPlugin.Extensions;
using TaniumPlugin.Models;
using System.Net.Http;
using System.Security.Cryptography;

namespace TaniumPlugin.Helpers
{
    /// <summary>
    ///  Tanium Utility Class
    /// </summary>
    internal class TaniumPublishHelper
    {
        #region Constructor 

        internal TaniumPublishHelper(TaniumDistributionSystem connectionData)
        {
            this.connectionData = connectionData;
        }

        #endregion

        #region Private constant declarations

        /// <summary>
        /// Substring searched for in the file id returned by CreateTempFile; if it is present, that
        /// text is treated as a failure message rather than a usable id.
        /// </summary>
        private const string ExceptionMarker = "Exception";

        /// <summary>
        /// Read-only connection data used by every REST call here, except the system-info request,
        /// which uses the connection data passed to GetSystemInfo.
        /// </summary>
        private readonly TaniumDistributionSystem connectionData;
        #endregion

        #region Methods

        /// <summary>
        ///  Tanium - getSystemInfo api method
        /// </summary>
        ///<returns>response</returns>
        public async Task<Response> GetSystemInfo(IPatchPublisherSettings settings, TaniumDistributionSystem connectionData, Action<string> reportMessage)
        {
            // Stays as the plain REST response unless the content-set check or an exception
            // replaces it.
            var response = new Response();
            try
            {
                var restHelper = new RestHelper(connectionData);
                response = await restHelper.JsonWebRequestCallAsync(connectionData.GetSystemInfoUri(), HttpMethod.Post, settings, connectionData, null);
                if (response.IsSuccess)
                {
                    // A reachable server is not enough: the content set must also exist or be
                    // creatable. This call may create it as a side effect.
                    var contentSetId = await GetContentSetId(settings, reportMessage);
                    // Zero is the sentinel from GetContentSetId for a missing or unreadable id, so
                    // success is turned into a ContentSetMissingException error.
                    if (contentSetId == 0)
                    {
                        var newResponse = new Response();
                        newResponse.SetError(new ContentSetMissingException(Constants.AssignmentConstants.ContentSetException));
                        return newResponse;
                    }
                }
            }
            catch (Exception ex)
            {
                var newResponse = new Response();
                newResponse.SetError(ex);
                return newResponse;
            }
            return response;
        }

        public async Task<int> GetContentSetId(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            var contentSetUrlResponse = await GetContentSetDetail(settings, reportMessage);
            var jsonContentSetResponse = JsonConvert.DeserializeObject<dynamic>(contentSetUrlResponse.JsonData);
            // Null-conditional access on the dynamic JSON means a response without a data object
            // or an id yields null here instead of throwing.
            var contentSetId = jsonContentSetResponse?.data?.id;
            // Maps a missing id to 0, the value GetSystemInfo checks for; otherwise the dynamic id
            // is converted to int on return.
            return contentSetId == null ? 0 : contentSetId;
        }

        /// <summary>
        /// Get Welrotec Content Set Detail Api
        /// </summary>
        /// <param name="settings">Tanium distribution system settings</param>
        /// <param name="reportMessage">Reports back progress messages for the incremental status</param>
        /// <returns></returns>
        internal async Task<Response> GetContentSetDetail(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                var restHelper = new RestHelper(connectionData);
                // Lets the later report calls run without null checks. The fallback ignores its
                // argument and always logs the same fixed info line.
                reportMessage = reportMessage ?? (message => Logging.Logger.Info("Found content set Welrotec SVM."));
                // The lookup by the default content-set name comes first; creation is only
                // attempted when this lookup does not succeed.
                var response = await restHelper.GetContentSetByName(connectionData.GetContentSetByNameUri(Constants.AssignmentConstants.DefaultContentSetText), settings);
                if (response.IsSuccess)
                {
                    reportMessage("Found content set Welrotec SVM.");
                    return response;
                }

                reportMessage("Welrotec SVM content set not found. Creating the content set.");
                Logging.Logger.Info("Started creating Content Set for Software Vulnerability Manager.");
                // The create response is returned whether or not it succeeded. GetContentSetId
                // then reads the id from its JSON the same way as from a lookup response.
                response = await restHelper.CreateContentSet(connectionData.GetCreateContentSetUri(), SvmDataExtensions.GetContentSetData(), settings);
                if (response.IsSuccess)
                {
                    reportMessage("Content set creation successful.");
                }
                else
                {
                    reportMessage("Content set creation failed.");
                }
                Logging.Logger.Info("Completed creating Content Set for Software Vulnerability Manager in Tanium. (Response: '" + response.JsonData + "')");
                return response;
            }
            catch (Exception ex)
            {
                var newResponse = new Response();
                newResponse.SetError(ex);
                return newResponse;
            }
        }

        /// <summary>
        ///  Tanium - getSoftwarePackageDetails api method
        /// </summary>
        ///<returns>true/false</returns>
        internal async Task<bool> GetSoftwarePackageDetails(int packageId, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            // Stays false if the REST call throws, so callers cannot tell an exception apart from
            // a negative answer.
            var isSuccess = false;
            try
            {
                var restHelper = new RestHelper(connectionData);
                isSuccess = await restHelper.GetSoftwarePackageDetails(connectionData.GetSoftwarePackageDetailsUri(packageId), settings);
            }
            catch (Exception ex)
            {
                new Response().SetError(ex);
            }
            return isSuccess;
        }

        /// <summary>
        ///  Tanium - Software Package Create API (create new software package and uploads the package.zip file in to Tanium)
        /// </summary>
        ///<returns>response</returns>
        internal async Task<Response> CreateSoftwareAPI(TaniumAppData taniumAppData, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            var response = new Response();
            try
            {
                var restHelper = new RestHelper(connectionData);
                // Validate software package details
                response = await restHelper.ValidateCreateSoftware(connectionData.GetValidateCreateSoftwarePackageUri(),  taniumAppData, settings);
                // Validation gates creation. If it fails, the validation response itself is
                // returned and no package is created.
                if(response.IsSuccess)
                {
                    // Create Software Package
                    response = await restHelper.CreateSoftware(connectionData.GetCreateSoftwarePackageUri(),  taniumAppData, settings);
                }
            }
            catch (Exception ex)
            {
                var newResponse = new Response();
                newResponse.SetError(ex);
                return newResponse;
            }
            return response;
        }

        /// <summary>
        ///  Tanium - Adhoc Deployment API
        /// </summary>
        ///<returns>response</returns>
        internal async Task<Response> CreateDeploymentAPI(TaniumDeployData taniumDeployData, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            try
            {
                var restHelper = new RestHelper(connectionData);
                // Create deployment
                return await restHelper.CreateDeployment(connectionData.GetCreateDeploymentUri(), taniumDeployData, settings);
            }
            catch (Exception ex)
            {
                var newResponse = new Response();
                newResponse.SetError(ex);
                return newResponse;
            }
        }

        /// <summary>
        /// Get Tanium Computer Group details
        /// </summary>
        /// <param name="settings">Tanium distribution system settings</param>
        /// <param name="reportMessage">Reports back progress messages for the incremental status</param>
        /// <returns></returns>
        internal async Task<Response> GetComputerGroups(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                var restHelper = new RestHelper(connectionData);
                return await restHelper.GetComputerGroups(connectionData.GetComputerGroupsUri(), settings, reportMessage);
            }
            catch (Exception ex)
            {
                var newResponse = new Response();
                newResponse.SetError(ex);
                return newResponse;
            }
        }

        internal async Task<Response> TryUploadFile(TaniumActionData data, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            try
            {
                var restHelper = new RestHelper(connectionData);

                // Calling Tanium - Create a temporary file API to get the location of the file
                data.FileSize = GetFileSizeInBytes(data.File.LocalPath);
                // The size is computed first because the temporary-file request sends it. A
                // missing local file yields size 0 here, not an exception.
                data.FileId = await restHelper.CreateTempFile(connectionData.GetCreateTempFileUri(), data.FileSize, settings);
                // The stream opened here is disposed inside GetHash. The hex digest is
                // lower-cased, e.g. bytes AB 01 become "ab01".
                data.RevisedSha256Hash = GetSha256Hash(File.Open(data.File.LocalPath, FileMode.Open)).ToLower();

                // CreateTempFile reports failure through the id string itself, so an empty id or
                // one containing the exception marker stops the upload before any URI is built.
                if (data.FileId.IsNullOrEmpty() || data.FileId.Contains(ExceptionMarker))
                {
                    // Keeps only the first line of the returned text. For "XException: bad\n at
                    // ...", the message becomes "XException: bad"; text with no newline is kept
                    // whole.
                    var exceptionMessage = String.IsNullOrEmpty(data.FileId) ? String.Empty : data.FileId.Substring(0, data.FileId.IndexOf('\n') >= 0 ? data.FileId.IndexOf('\n') : data.FileId.Length);
                    return new Response { Error = { Message = exceptionMessage ?? "" } };
                }

                // Only the last path segment of the returned id goes into the upload URI. For
                // example, "tmp/abc123" yields "abc123".
                Uri postUploadFile = connectionData.GetUploadFileUri(Path.GetFileName(data.FileId));
                Logging.Logger.Info(string.Format("Data for file upload. (UploadFileUrl: {0}, LocalPath: {1} ,ProxyHost: {2}, ProxyPort: {3} , ProxyUsername: {4} )",  postUploadFile, data.File.LocalPath, settings.ProxyHost, settings.ProxyPort, settings.ProxyUsername));
                // The upload uses the data object already filled with size, file id and hash, plus
                // the caller's cancellation token.
                return await restHelper.UploadTempFile(postUploadFile, data, cancellationToken, settings);
            }
            catch (Exception ex)
            {
                var newResponse = new Response();
                newResponse.SetError(ex);
                return newResponse;
            }
        }

        /// <summary>
        ///  Generate SHA256 hash for sending file
        /// </summary>
        /// <param name = "data" ></ param >
        /// < returns ></ returns >
        private static string GetSha256Hash(Stream data)
        {
            return GetHash<SHA256CryptoServiceProvider>(data);
        }

        /// <summary>
        ///  Get hash key from file
        /// </summary>
        /// <typeparam name = "T" ></ typeparam >
        /// < param name="data"></param>
        /// <returns></returns>
        private static string GetHash<T>(Stream data) where T : HashAlgorithm, new()
        {
            // The new() constraint guarantees a parameterless constructor, so any concrete
            // HashAlgorithm with one can be created generically here.
            var hash = Activator.CreateInstance<T>();
            // Disposes the caller's stream once the hash is computed, so a stream passed in cannot
            // be read again afterwards.
            using (data)
            {
                // BitConverter gives upper-case pairs joined by dashes, such as "AB-01". Removing
                // the dashes gives "AB01"; case is left to the caller.
                return BitConverter.ToString(hash.ComputeHash(data)).Replace("-", "");
            }
        }

        /// <summary>
        /// Get File Details
        /// </summary>
        /// <param name = "filePath" >file path</ param >
        /// < returns ></ returns >
        private long GetFileSizeInBytes(string filePath)
        {
            long fileSize = 0;
            // A path that does not exist returns 0 instead of throwing, so callers must treat 0 as
            // possibly meaning the file is absent.
            if (File.Exists(filePath))
            {
                FileInfo fileInfo = new FileInfo(filePath);
                fileSize = fileInfo.Length;
            }
            return fileSize;
        }

        #endregion

    }
}
