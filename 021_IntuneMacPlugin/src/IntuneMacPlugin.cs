/*
 * Plugin entry points that publish a Mac package to Intune, test a connection and list groups for
 * assignment. Each entry point converts the connection data to deployment data and signs in.
 * Publish signs in through the publish client, which does so when it is built; the other two use
 * SignInAsync. Failures reach callers as a Response carrying error text built by GetErrorMessage,
 * except in GetAssignmentGroups, which throws.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using IntuneMacPlugin.Extensions;
using IntuneMacPlugin.PublishClient;
using IntuneMacPlugin.Provider;
using Welrotec.PatchPublisher.Core.Model;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using IntuneMacPlugin.Authentication;
using IntuneMacPlugin.BetaGraphApi;
using Welrotec.PatchPublisher.Core.Model.Intune;

namespace IntuneMacPlugin
{
    public class IntuneMacPlugin : BasePlugin, IMacDistributionPlugin, ISupportAssignmentGroups
    {
        private const string Name = "IntuneMacPlugin";
        public const string IntuneMacPluginGuid = "323517ba-caf0-447e-9878-97ad3dbfc0fb";
        public const string ModuleName = "Intune Mac Distribution Plugin";

        public IntuneMacPlugin() : base(Name, IntuneMacPluginGuid)
        {
        }

        public async Task<Response<IPluginResult>> Publish(
            IDistributionSystemData connection, 
            IActionData actionData, 
            IPatchPublisherSettings settings)
        {
            // `as` yields null for any other action data type, and the next line checks for that
            // before any field is read.
            var data = actionData as IntuneActionData;
            data.ThrowIfNull("Invalid data to publish");
            Logger.Info($"Started publishing application : {data.File.OriginalName} to Intune server.");
            // The publish client signs in and publishes by blocking on async calls, so the whole
            // job runs on a pool thread to keep this async method from blocking its caller.
            var publishAppResponse = await Task.Run(() =>
            {
                var intuneAppPublisher = new IntuneMacPublishClient(connection.ToIntuneDeploymentData());
                return intuneAppPublisher.PublishPackage(data.Data, data.File.LocalPath, Path.GetExtension(data.File.OriginalName));
            });

            if (!publishAppResponse.Success)
            {
                // On failure the result is null and only Error is set.
                return new Response<IPluginResult>(null) { Error = new Error { Message = GetErrorMessage(publishAppResponse.ErrorMessage, publishAppResponse.ErrorCode) } };
            }

            // On success, Error is normally empty, because GetErrorMessage returns empty text when
            // both code and message are empty.
            var result = new IntuneResult
            {
                PackageId = publishAppResponse.ApplicationId,
                Error = GetErrorMessage(publishAppResponse.ErrorMessage, publishAppResponse.ErrorCode)
            };

            return new Response<IPluginResult>(result);
        }

        /// <summary>
        /// Signs in with the connection's app registration, then reads Intune's apps with the token:
        /// true when both succeed; a refused sign-in or missing right comes back as false with the
        /// error.
        /// </summary>
        public async Task<Response<bool>> TestConnection(IDistributionSystemData data, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            var deploymentData = data.ToIntuneDeploymentData();
            reportMessage?.Invoke("Signing in to Microsoft Intune.");
            var auth = await SignInAsync(deploymentData);
            if (!auth.Success)
            {
                return new Response<bool>(false) { Error = new Error { Message = GetErrorMessage(auth.ErrorMessage, auth.ErrorCode) } };
            }

            reportMessage?.Invoke("Reading the Intune apps.");
            var check = await new BetaGraphApiClient(auth.AuthToken, new MessageContext(m => reportMessage?.Invoke(m))).TestConnectionAsync();
            return check.Success
                ? new Response<bool>(true)
                : new Response<bool>(false) { Error = new Error { Message = GetErrorMessage(check.ErrorMessage, check.ErrorCode) } };
        }

        /// <summary>
        /// The tenant's groups (those whose name starts with groupName, when given); the connection's
        /// own object ids come back selected. A refused sign-in throws.
        /// </summary>
        public async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings, Action<string> reportMessage, string groupName = default, bool newRequest = true)
        {
            var deploymentData = actionData.ToIntuneDeploymentData();
            var auth = await SignInAsync(deploymentData);
            if (!auth.Success)
            {
                throw new InvalidOperationException(GetErrorMessage(auth.ErrorMessage, auth.ErrorCode));
            }

            // Ids are trimmed and compared without case, so a stored " ABC " marks a group whose
            // Id is "abc" as selected. With no stored ids the set is empty and no group is
            // selected.
            var selected = new HashSet<string>((deploymentData.IntuneObjectIds ?? new List<string>()).Select(id => id.Trim()), StringComparer.OrdinalIgnoreCase);
            var groups = await new BetaGraphApiClient(auth.AuthToken, new MessageContext(m => reportMessage?.Invoke(m))).GetGroupsAsync(groupName);
            reportMessage?.Invoke($"{groups.Count} assignment groups found.");
            // ToList runs the projection once here, so the caller receives a filled list rather
            // than a deferred query.
            return groups.Select(g => (ITargetGroup)new IntuneGroup(g.Id, g.DisplayName, selected.Contains(g.Id))).ToList();
        }

        private static async Task<AuthResponse> SignInAsync(IntuneMacDeploymentData deploymentData)
        {
            var response = await new GraphApiAuthClient().GetAccessTokenAsync(new GraphApiAuthContext(deploymentData));
            return response.Cast<AuthResponse>();
        }

        /// <summary>
        /// Puts the code first and then the sanitized message, with no separator: code "90002" and
        /// message "Bad" give "Error Code :90002Bad". When both are empty the result is an empty
        /// string.
        /// </summary>
        public string GetErrorMessage(string errorMessage, string errorCode)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(errorCode))
            {
                sb.Append($"Error Code :{errorCode}");
            }

            if (!string.IsNullOrEmpty(errorMessage))
            {
                sb.Append(GetSanitizedErrorMessage(errorMessage));
            }

            string output = sb.ToString();
            return !string.IsNullOrEmpty(output) ? output : String.Empty;
        }

        /// <summary>
        /// This method is a work around to retrieve the proper error message to the final PatchError XML report.
        /// We have to parse the error string to retrieve the proper error message.
        /// </summary>
        /// <param name="errorMessage"> Error Message to be sanitised</param>
        /// <returns></returns>
        private string GetSanitizedErrorMessage(string errorMessage)
        {
            if (String.IsNullOrEmpty(errorMessage))
            {
                return String.Empty;
            }

            // The key searched for, in the form it takes inside a JSON error body.
            string mapKeyMessage = "\"Message\": ";
            try
            {
                StringReader sr = new StringReader(errorMessage);
                // Each pass reads one character and then the rest of that line; the first line
                // found holding the key is returned as read.
                while (sr.Read()!=-1)
                {
                    var line = sr.ReadLine();
                    if (line != null && line.Contains(mapKeyMessage))
                    {
                        return line;
                    }
                }
            }
            catch
            {
                // If reading fails, the message comes back untouched, just as it does when no line
                // holds the key.
                return errorMessage;
            }
            
            return errorMessage;
        }
    }
}
