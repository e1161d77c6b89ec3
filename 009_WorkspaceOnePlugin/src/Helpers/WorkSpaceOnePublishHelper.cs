/*
 * Turns each application operation into one REST call through a shared RestHelper, choosing the
 * HTTP verb and a Contracts endpoint and passing any JSON body. Most read and update methods copy
 * only JsonData from the REST result into a fresh Response. GetAllApplications, BeginInstall,
 * CreateApplication and GetSystemInfo return the REST result itself. TryUploadFile is the only
 * multi-step flow: it posts a file in chunks and carries the server's transaction id and committed
 * size from each XML reply into the next request.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using WorkspaceOnePlugin.Constants;
using WorkspaceOnePlugin.Extensions;
using WorkspaceOnePlugin.Models;
using Response = WorkspaceOnePlugin.Response;

namespace WorkspaceOnePlugin.Helpers
{
    internal class WorkSpaceOnePublishHelper
    {
        private readonly RestHelper restHelper;
        private readonly WorkspaceOneDistributionSystem connectionData;
        /// <summary>
        /// Cached from the connection data to build the tenant-scoped endpoints.
        /// </summary>
        private readonly string tenantId;
        internal WorkSpaceOnePublishHelper(WorkspaceOneDistributionSystem connectionData)
        {
            this.connectionData = connectionData;
            tenantId = connectionData.TenantId;
            // One RestHelper per helper instance, so every call from this instance uses the same
            // connection data.
            restHelper = new RestHelper(connectionData);
        }
        internal IWorkSpaceOneResponse GetAllApplications(IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            var responseParams = new ResponseParams(HttpMethod.Get, Contracts.GetAppEndPoint(tenantId));

            try
            {
                // The REST result is returned directly, so status and error details are kept.
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings);
                return response;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }

        internal IWorkSpaceOneResponse DeleteApplication(string applicationId, IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            // The single-application endpoint builders are curried: passing the tenant id returns
            // a function that takes the application id.
            var responseParams = new ResponseParams(HttpMethod.Delete, Contracts.DeleteAppEndPoint(tenantId)(applicationId));

            try
            {
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings);
                return response;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }

        internal IWorkSpaceOneResponse GetApplicationDetails(string applicationId, IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            // Reads the details from the same endpoint that UpdateApplicationDetails writes to
            // with PUT.
            var responseParams = new ResponseParams(HttpMethod.Get, Contracts.UpdateAppEndPoint(tenantId)(applicationId));

            try
            {
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings);
                // Only JsonData is copied. The status code and success flag of the REST call are
                // not carried into the returned Response.
                httpResponse.JsonData = response.JsonData;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }

        internal IWorkSpaceOneResponse GetBundledApplications(string bundleId, IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            var responseParams =
                new ResponseParams(HttpMethod.Get, Contracts.GetBundledApps(tenantId)(bundleId));

            try
            {
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings);
                httpResponse.JsonData = response.JsonData;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }

        internal IWorkSpaceOneResponse UpdateApplicationDetails(string applicationId, string applicationData, IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            var responseParams = new ResponseParams(HttpMethod.Put, Contracts.UpdateAppEndPoint(tenantId)(applicationId));

            try
            {
                // applicationData is sent as the PUT body exactly as given; its JSON shape is not
                // checked here.
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings, applicationData);
                httpResponse.JsonData = response.JsonData;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }

        /// <summary>
        /// Returns the response of the last chunk post, or of the first one that fails. An empty
        /// file gives a cap of 0, so no post is made and the fresh Response is returned.
        /// </summary>
        internal async Task<IWorkSpaceOneResponse> TryUploadFile(string targetGroupId, string filePath, CancellationToken cancellationToken, IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            var uploadCountTracker = 0;
            // Starts from the default transaction id. After the first reply, the server's id is
            // used so that later chunks join the same upload.
            var transactionId = WorkSpaceOneContracts.DefaultTransactionId;
            var fileSize = DiskUtilitySlim.GetFileSize(filePath);
            var committedFileSize = 0L;
            // Caps the number of chunk posts. Rounded up: with a size of 10 and a usable
            // chunk of 4, the cap is 3.
            var usableChunkSize = WorkSpaceOneContracts.MaxChunkUploadSize - WorkSpaceOneContracts.MaxParamsDataSize;
            var totalUploadTryCount = (fileSize + usableChunkSize - 1) / usableChunkSize;

            // The loop ends once the server's committed size reaches the file size or the cap is
            // hit. A file smaller than one chunk gives a cap of 1.
            while ((committedFileSize < fileSize) && (uploadCountTracker < totalUploadTryCount))
            {
                // Rebuilt on each pass because the endpoint embeds the current transaction id.
                var responseParams = new ResponseParams(HttpMethod.Post, Contracts.BulkUploadEndPoint(targetGroupId, transactionId));

                // committedFileSize is passed in, so each read follows the size the server
                // reported as committed rather than a local count of bytes sent.
                var chunkData = DiskUtilitySlim.ReadChunkFromFile(filePath, WorkSpaceOneContracts.MaxChunkUploadData, WorkSpaceOneContracts.MaxParamsDataSize,
                    committedFileSize);
                httpResponse = await restHelper.UploadBlobWebRequestCall(responseParams.AppEndPoint, chunkData, cancellationToken, settings);
                // A failed chunk ends the upload at once, and its response goes back to the
                // caller.
                if (!httpResponse.IsSuccess)
                {
                    return httpResponse;
                }

                // The loop's exit test depends on the committed size advancing. Example: file 10,
                // usable chunk 4, cap 3; replies of 4, 8 and 10 end the loop after the third post.
                // If the reported size lags behind, the cap still stops the loop after three posts
                // and the last reply is returned.
                transactionId = httpResponse.XmlData.GetTransactionId();
                committedFileSize = httpResponse.XmlData.GetCommittedFileSize();
                uploadCountTracker++;
            }

            return httpResponse;
        }

        /// <summary>
        /// No catch is needed here: JsonWebRequestCall already turns failures into the Response it
        /// returns, which is passed through whole.
        /// </summary>
        internal IWorkSpaceOneResponse BeginInstall(string applicationData, IPatchPublisherSettings settings)
        {
            var responseParams = new ResponseParams(HttpMethod.Post, Contracts.ApplicationBeginInstall(tenantId));
            return restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings, applicationData);
        }

        internal IWorkSpaceOneResponse CreateApplication(string applicationData, IPatchPublisherSettings settings)
        {
            var responseParams = new ResponseParams(HttpMethod.Post, Contracts.ApplicationCreateApp(tenantId));
            return restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings, applicationData);
        }

        internal IWorkSpaceOneResponse GetSystemInfo(IPatchPublisherSettings settings)
        {
            // SystemInfoEndPoint takes no tenant id, unlike the application endpoints.
            var responseParams = new ResponseParams(HttpMethod.Get, Contracts.SystemInfoEndPoint());
            return restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings);
        }

        internal IWorkSpaceOneResponse GetOrganizationGroups(IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            var responseParams = new ResponseParams(HttpMethod.Get, Contracts.GetOrganizationGroups());
            // A fixed body with an empty SmartGroupID, sent along with the GET request.
            var assignmentData = "{\"SmartGroupID\" : \"\"}";
            try
            {
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings, assignmentData);
                httpResponse.JsonData = response.JsonData;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }

        internal IWorkSpaceOneResponse UpdateApplicationAssignment(string applicationId, string distributionData, IPatchPublisherSettings settings)
        {
            var httpResponse = new Response();
            // distributionData is the JSON that GetAssignmentRulePayload builds in the publisher.
            var responseParams = new ResponseParams(HttpMethod.Post, Contracts.ApplicationAssignment());

            try
            {
                var response = restHelper.JsonWebRequestCall(responseParams.AppEndPoint, responseParams.HttpMethod, settings, distributionData);
                httpResponse.JsonData = response.JsonData;
            }
            catch (WebException we)
            {
                httpResponse.SetError(we);
            }
            catch (System.Exception ge)
            {
                httpResponse.SetError(ge);
            }

            return httpResponse;
        }
    }
}
