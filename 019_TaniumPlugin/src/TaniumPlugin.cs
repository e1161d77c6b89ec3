/*
 * Publishes a local package file to Tanium and can also test the connection and list computer
 * groups. Publish runs its steps in a fixed order, and any failure returns early: it checks that
 * the local file exists, calls GetSystemInfo to check connectivity, uploads the file, and requires
 * the upload to report progress 1. It then reads the content set id, creates the software package
 * and, only when computer groups are configured and the package is ready, creates a deployment.
 * Each step's JSON reply is read dynamically, and the package id from creation feeds deployment.
 * Requests for organization groups and approval throw NotSupportedException.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using TaniumPlugin.Helpers;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Serialization;
using TaniumPlugin.Extensions;
using TaniumPlugin.Models;
using Error = Welrotec.PatchPublisher.Core.Error;

namespace TaniumPlugin
{
    public class TaniumPlugin : BasePlugin, IDistributionPlugin, ISupportAssignmentGroups,
        ISupportOrganizationGroups
    {
        private const string Name = "TaniumPlugin";
        /// <summary>
        /// Passed to the base constructor together with Name, so the base plugin is registered
        /// under this fixed identifier.
        /// </summary>
        public const string TaniumPluginGuid = "2788940d-df71-4b5a-9ad7-7822f33b5697";
        public const string ModuleName = "Tanium Distribution Plugin";
        internal const string AssignedStatus = "Assigned";
        internal const string ActiveStatus = "Active";
        private readonly Action<string> reportMessage;

        public TaniumPlugin() : base(Name, TaniumPluginGuid)
        {
        }

        public async Task<Response<bool>> TestConnection(IDistributionSystemData data, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            var taniumData = data.ToTaniumConnectionData();

            reportMessage("Creating Tanium authentication context.");
            {
                try
                {
                    var helper = new TaniumPublishHelper(taniumData);
                    reportMessage("Invoking Tanium API call.");
                    // GetSystemInfo runs on a thread-pool task. Only its IsSuccess decides the
                    // Boolean result returned to the caller.
                    var result = await Task.Run(() => helper.GetSystemInfo(settings, taniumData, reportMessage));
                    // An Error object is built even when the call succeeded, and its Message may
                    // be null, so callers must read Data rather than test Error for null.
                    return new Response<bool>
                    {
                        Data = result.IsSuccess,
                        Error = new Error
                        {
                            Message = result.Error?.Message,
                            Data = new Dictionary<string, object>
                            {
                                {
                                    "Data", result.Error?.Exception
                                }
                            }
                        }
                    };
                }
                catch (Exception e)
                {
                    // Exceptions from constructing the helper or from the call itself are turned
                    // into Data = false and are not rethrown.
                    return new Response<bool>
                    {
                        Data = false,
                        Error = new Error
                        {
                            Exception = e,
                            Message = e.Message
                        }
                    };
                }
            }
        }

        public async Task<Response<IPluginResult>> Publish(IDistributionSystemData connection, IActionData actionData,
            IPatchPublisherSettings settings)
        {
            // Precondition: actionData must be a TaniumActionData. With any other type the `as`
            // cast yields null and the next line throws NullReferenceException.
            var data = actionData as TaniumActionData;
            Logging.Logger.Info("Uploading File : " + data.File.OriginalName + " to Tanium.");
            var taniumData = connection.ToTaniumConnectionData();

            // This check comes before any network call. The log records the full local path, while
            // the returned message shows only the original file name.
            if (!System.IO.File.Exists(data.File.LocalPath))
            {
                var error = $"File missing: {data.File.LocalPath}";
                Logging.Logger.Info(error);

                return new Response<IPluginResult>
                {
                    Error = new Error
                    {
                        Message = $"File missing: {data.File.OriginalName}"
                    }
                };
            }

            var helper = new TaniumPublishHelper(taniumData);
            // The system-info call serves as a connectivity check, so an unreachable server fails
            // here before any upload is attempted.
            var response = await Task.Run(() => helper.GetSystemInfo(settings, taniumData, reportMessage));
            if (!response.IsSuccess)
            {
                // Strips the word "Message" and every character that is not a word or whitespace
                // character. Example: {"Message":"Unauthorized"} becomes {"":"Unauthorized"} and
                // then Unauthorized. An empty reply gives an empty message.
                var output = string.IsNullOrEmpty(response.JsonData)
                    ? string.Empty
                    : Regex.Replace(response.JsonData.Replace("Message", ""), @"[^\w\s]", "");

                Logging.Logger.Info(output);

                return new Response<IPluginResult>
                {
                    Error = new Error
                    {
                        Message = output ?? ""
                    }
                };
            }

            Logging.Logger.Info($"Uploading package file {Path.GetFileName(data.File.LocalPath)} to Tanium.");
            // CancellationToken.None makes the upload non-cancellable from this method.
            var fileUploadResult = await Task.Run(() => helper.TryUploadFile(data, CancellationToken.None, settings));
            
            if (!fileUploadResult.IsSuccess)
            {
                Logging.Logger.Error($"Uploading package file to Tanium Failed. Error Details: '{fileUploadResult.Error?.Message}', Status: '{(int)fileUploadResult.StatusCode}'");
                return new Response<IPluginResult>
                {
                    Error = new Error
                    {
                        Message = fileUploadResult.Error?.Message ?? ""
                    }
                };
            }
            
            // A null or empty JsonData deserializes to null, and the null-conditional chain then
            // leaves uploadProgress as null, so the upload is treated as failed.
            var fileUploadResultData = JsonConvert.DeserializeObject<dynamic>(fileUploadResult.JsonData);
            var uploadProgress = fileUploadResultData?.data?.uploadProgress;

            var taniumAppData = data.GetAppData();
            var taniumServerResponse = new Response();
            var appDeployResponse = new Response();

            // A failed IsSuccess has already returned above, so this branch depends on
            // uploadProgress being exactly 1. A null value or any other value falls through to the
            // upload-failed return.
            if (fileUploadResult.IsSuccess && uploadProgress == 1)
            {
                Logging.Logger.Info("File Upload successful. ");
                Logging.Logger.Response((int)fileUploadResult.StatusCode,
                    "Response: ('" + fileUploadResult.JsonData + ")', Response Error Message: '"
                                                               + fileUploadResult.Error.Message + "')");

                // ContentSetId is stored on taniumAppData before that same object is passed to
                // CreateSoftwareAPI.
                taniumAppData.ContentSetId = await helper.GetContentSetId(settings, reportMessage);

                Logging.Logger.Info(
                    $"Existing Content Set Id for SVM : {taniumAppData.ContentSetId}.");

                Logging.Logger.Info("Started publishing application : " + taniumAppData.ProductName +
                                    " to Tanium.");
                taniumServerResponse = await Task.Run(() =>
                    helper.CreateSoftwareAPI(taniumAppData,
                        CancellationToken.None, settings));

                if (!taniumServerResponse.IsSuccess)
                {
                    Logging.Logger.Error("Publish failed for package: '" + taniumAppData.ProductName + "'");
                    Logging.Logger.Error(
                        $"Status: '{(int)taniumServerResponse.StatusCode}', Response Error Message: '{taniumServerResponse.JsonData}'");

                    // Only the description of the first entry in the reply's errors array is
                    // placed in the returned message.
                    var deserializeObject = JsonConvert.DeserializeObject<dynamic>(taniumServerResponse.JsonData);
                    return new Response<IPluginResult>
                    {
                        Error = new Error
                        {
                            Message = $"Publish Failed {deserializeObject?.errors[0]?.description}"
                        }
                    };
                }

                Logging.Logger.Info("Completed publishing package: '" + taniumAppData.ProductName + "' to Tanium.");
                Logging.Logger.Response((int)taniumServerResponse.StatusCode, taniumServerResponse.JsonData);


                // Deployment is attempted only when ComputerGroups is non-empty. Otherwise
                // appDeployResponse keeps the empty Response created above.
                if (!string.IsNullOrEmpty(taniumData.ComputerGroups))
                {
                    var taniumServerData = JsonConvert.DeserializeObject<dynamic>(taniumServerResponse.JsonData);
                    // When the package is not ready, the method returns an error even though the
                    // software package was already created on the server.
                    bool isReadyToDeploy = await IsPackageReadyToDeploy(taniumServerData, helper, settings);

                    if (isReadyToDeploy)
                    {
                        var softwarePackageId = taniumServerData?.data?.id;
                        Logging.Logger.Info("Started deploying application : " + taniumAppData.ProductName +
                                            " to Tanium.");
                        // The id taken from the create-software reply links the deployment to the
                        // package just created.
                        var deploymentData = SvmDataExtensions.GetTaniumDeployData(taniumAppData, taniumData.ComputerGroups, softwarePackageId);

                        appDeployResponse = await helper.CreateDeploymentAPI(deploymentData, new CancellationToken(), settings);

                        // A failed deployment is only logged here. Processing continues, and the
                        // failure is reported through the error attached to the final result.
                        if (!appDeployResponse.IsSuccess)
                        {
                            Logging.Logger.Error("Deployment failed for package: '" + taniumAppData.ProductName + "'");
                            Logging.Logger.Error(
                                $"Status: '{(int)appDeployResponse.StatusCode}', Response Error Message: '{appDeployResponse.JsonData}'");
                        }
                        else
                        {
                            Logging.Logger.Info("Completed deployment for package: '" +
                                                taniumAppData.ProductName + "' to Tanium.");
                            Logging.Logger.Response((int)appDeployResponse.StatusCode,
                                appDeployResponse.JsonData);
                        }
                    }
                    else
                    {
                        var message =
                            "Package is not ready to deploy. Please check Tanium Portal and assign packages manually as required.";
                        Logging.Logger.Error(message);
                        return new Response<IPluginResult>
                        {
                            Error = new Error()
                            {
                                Message = message
                            }
                        };
                    }
                }
            }
            else
            {
                Logging.Logger.Error($"Uploading package file to Tanium Failed. Error Details: '{fileUploadResult.Error.Message}', Status: '{(int)fileUploadResult.StatusCode}'");
                
                return new Response<IPluginResult>
                {
                    Error = new Error
                    {
                        Message = $"Fileupload Failed {fileUploadResult.Error?.Message}"
                    }
                };
            }

            
            // The deployment id is read from the deployment reply and decides both Id and
            // ErrorMessage below.
            var taniumDeployData = JsonConvert.DeserializeObject<dynamic>(appDeployResponse.JsonData);
            var deployTaniumId = taniumDeployData?.data?.id;

            var result = new TaniumResult
            {
                FileId = data.FileId,
                PackageName = taniumAppData.ProductName,
                ComputerGroupsName = taniumData.ComputerGroupsName?.Split(','),
                Id = deployTaniumId == null ? 0 : deployTaniumId,
                ErrorMessage = deployTaniumId == null
                    ? taniumDeployData?.errors[0]?.description
                    : null
            };

            var publishResponse = new Response<IPluginResult>(result);
            // The Error is set alongside the result data, so a caller receives the TaniumResult
            // even when deployment failed.
            if (!appDeployResponse.IsSuccess)
            {
                publishResponse.Error = new Error
                {
                    Message = $"Deployment Failed {taniumDeployData?.errors[0]?.description}"
                };
            }

            return publishResponse;
        }

        /// <summary>
        /// Returns true straight away when the create reply says all files are cached on the Tanium
        /// server. Otherwise the package details are fetched by id, and their Boolean answer
        /// decides. The reply must hold a Boolean allFilesCachedOnTaniumServer and an integer id,
        /// because converting a null dynamic value to bool or int throws.
        /// </summary>
        private async Task<bool> IsPackageReadyToDeploy(dynamic createPackageResponse,
            TaniumPublishHelper helper, IPatchPublisherSettings settings)
        {
            bool allFilesCached = createPackageResponse?.data?.allFilesCachedOnTaniumServer;
            if (allFilesCached)
                return true;
            int softwarePackageId = createPackageResponse?.data?.id;
            return await Task.Run(() => helper.GetSoftwarePackageDetails(softwarePackageId, new CancellationToken(false), settings));
        }
        
        /// <summary>
        /// The code and the sanitized message are joined with no separator. Example: code "401"
        /// plus a message whose matching line is "Message": "Denied" gives Error Code :401 followed
        /// directly by that line. Empty input for both gives an empty string.
        /// </summary>
        public string GetErrorMessage(string errorMessage, string errorCode)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(errorCode))
            {
                sb.Append("Error Code :" + errorCode);
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                sb.Append(GetSanitizedErrorMessage(errorMessage));
            }
            if (!string.IsNullOrEmpty(sb.ToString()))
            {
                return sb.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Each loop pass consumes one character with Read and the rest of that line with ReadLine,
        /// so the first character of every line is skipped. Example: for {\n  "Message": "x"\n},
        /// the second pass returns " "Message": "x"" with one leading space fewer. When no line
        /// holds the key, or reading throws, the whole message is returned.
        /// </summary>
        private string GetSanitizedErrorMessage(string errorMessage)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                return string.Empty;
            }
            string key = "\"Message\": ";
            try
            {
                using (StringReader sr = new StringReader(errorMessage))
                {
                    while (sr.Read() != -1)
                    {
                        string line = sr.ReadLine();
                        if (line != null && line.Contains(key))
                        {
                            return line;
                        }
                    }
                }
            }
            catch
            {
                return errorMessage;
            }
            return errorMessage;
        }

        /// <summary>
        /// Builds the list from the "data" array of the computer-group reply and skips entries
        /// without both an id and a name. Each entry is created with false as the third argument. A
        /// failed call gives an empty list. An exception, for example when "data" is not an array
        /// or an id is not an integer, is logged, and the groups collected up to that point are
        /// returned.
        /// </summary>
        public async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings, Action<string> reportMessage, string groupName = null, bool newRequest = true)
        {

            var taniumComputerGroups = new List<TaniumComputerGroups>();
            try
            {
                var taniumData = actionData.ToTaniumConnectionData();
                var helper = new TaniumPublishHelper(taniumData);
                var result = await Task.Run(() => helper.GetComputerGroups(settings, reportMessage));
                if (result.IsSuccess)
                {
                    var data = JObject.Parse(result.JsonData)["data"];
                    foreach (JObject compGroup in (JArray)data)
                    {
                        if (compGroup["id"] != null && compGroup["name"] != null)
                        {
                            taniumComputerGroups.Add(new TaniumComputerGroups(compGroup["id"].ToObject<int>(), compGroup["name"].ToString(), false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Logger.Error(ex.Message);
            }

            return taniumComputerGroups;
        }

        /// <summary>
        /// Organization groups are not offered by this plugin, so the interface method always
        /// throws.
        /// </summary>
        public Task<IEnumerable<ITargetGroup>> GetOrganizationGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Approval is not offered by this plugin either and always throws NotSupportedException.
        /// </summary>
        public Task<Response<IPluginResult>> Approve(IDistributionSystemData data, Guid packageId, List<IntuneAssignmentsModel> actionData,
            IPatchPublisherSettings settings)
        {
            throw new NotSupportedException();
        }
    }
}
