/*
 * Each public operation signs in afresh through IntuneConnection and works through the Graph
 * client that sign-in returns. Publish converts the setup file, opens the resulting package into a
 * private temporary folder and builds the Win32 app from the SVM task data. It then hands the app
 * and package to Win32AppPublisher, and its finally block removes the temporary files whether or
 * not publishing succeeded. Connection tests, publishing and approval log their errors and return
 * them inside a Response. Group listing lets exceptions through and keeps its paging position in a
 * static dictionary.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IntuneMacPlugin.AzureStorage;
using IntuneWinConverter;
using Microsoft.Graph;
using Directory = System.IO.Directory;
using File = System.IO.File;
using Newtonsoft.Json;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using static Welrotec.PatchPublisher.Logging.Logging;
using Error = Welrotec.PatchPublisher.Core.Error;

namespace IntunePlugin
{
    /// <summary>
    /// The Intune (Windows) plug-in: tests a connection (sign-in and read access to the apps),
    /// lists the Azure AD groups page by page, publishes a setup file as a Win32 app (made into a
    /// .intunewin by IntuneWinConverter, then created, uploaded and committed through Graph) and assigns a
    /// published app to groups. Its id is the one IntuneDistributionSystem carries.
    /// </summary>
    public class IntunePlugin : BasePlugin, IDistributionPlugin, ISupportAssignmentGroups
    {
        public const string IntunePluginGuid = "DD0DC702-845B-47EB-97D7-1CBD4B1FE1CC";
        /// <summary>
        /// Groups per Graph page; each GetAssignmentGroups call returns at most one page.
        /// </summary>
        private const int GroupPageSize = 100;

        /// <summary>
        /// The next page of each group listing (by connection and search text), kept across plug-in
        /// instances because every call composes a new one; newRequest = false reads on from it.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IGraphServiceGroupsCollectionRequest> NextGroupPages =
            new ConcurrentDictionary<string, IGraphServiceGroupsCollectionRequest>();

        public IntunePlugin() : base("IntunePlugin", IntunePluginGuid)
        {
        }

        public async Task<Response<bool>> TestConnection(IDistributionSystemData data, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage?.Invoke("Signing in to Intune.");
                var connection = await IntuneConnection.SignInAsync(data);
                // Reading one app proves both the sign-in and read access to mobile apps. A
                // failure in either step lands in the catch and gives false.
                await connection.Client.DeviceAppManagement.MobileApps.Request().Top(1).GetAsync();
                reportMessage?.Invoke("Signed in to Intune.");
                return new Response<bool>(true);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<bool>(false) { Error = new Error { Exception = ex, Message = Message(ex) } };
            }
        }

        public async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IDistributionSystemData actionData, IPatchPublisherSettings settings,
            Action<string> reportMessage, string groupName = default, bool newRequest = true)
        {
            var connection = await IntuneConnection.SignInAsync(actionData);
            // The key ties a paging position to tenant, client and search text, so listings for
            // different tenants or searches never read on from each other's page.
            var key = $"{connection.System.TenantId}|{connection.System.ClientId}|{groupName}";
            IGraphServiceGroupsCollectionRequest request;
            if (newRequest)
            {
                request = connection.Client.Groups.Request().Select("id,displayName").Top(GroupPageSize);
                // Single quotes are doubled so the search text stays one OData string literal; for
                // example O'Brien becomes startswith(displayName,'O''Brien').
                if (!string.IsNullOrWhiteSpace(groupName))
                    request = request.Filter($"startswith(displayName,'{groupName.Trim().Replace("'", "''")}')");
            }
            else if (!NextGroupPages.TryGetValue(key, out request) || request == null)
            {
                // Reading on with no stored position, or after the last page, returns an empty
                // list.
                return new List<IntuneGroup>();
            }

            var page = await request.GetAsync();
            // After the last page a null next request is stored, so the following read-on call
            // ends at the empty list above.
            NextGroupPages[key] = page.NextPageRequest;
            reportMessage?.Invoke($"Fetched {page.Count} assignment groups.");
            // A group is marked selected when its id appears in the connection's comma-separated
            // ObjectIds, compared as exact strings.
            var selected = connection.System.ObjectIds?.Split(',') ?? new string[0];
            return page.Select(g => new IntuneGroup(g.Id, g.DisplayName, selected.Contains(g.Id))).ToList();
        }

        public async Task<Response<IPluginResult>> Publish(IDistributionSystemData data, IActionData actionData, IPatchPublisherSettings settings)
        {
            // A fresh folder for each publish, so concurrent publishes never share extracted
            // content.
            var work = Path.Combine(Path.GetTempPath(), "intune-publish-" + Guid.NewGuid().ToString("N"));
            // Declared outside the try so the finally block can delete the package even when a
            // later step throws.
            string intunewin = null;
            try
            {
                (actionData?.File).ThrowIfNull("Invalid data to publish");
                // Each step message goes both to the log and to the caller's progress callback,
                // which may be null.
                var report = new Action<string>(message =>
                {
                    Logger.Info(message);
                    actionData.ProgressReport?.Invoke(message);
                });
                report($"Started publishing application : {actionData.File.OriginalName} to Intune server.");
                // Missing task data is read as an empty object, so every task field is simply
                // unset.
                var svmData = JsonConvert.DeserializeObject<SvmPackagePublishData>(actionData.Data ?? "{}") ?? new SvmPackagePublishData();
                var connection = await IntuneConnection.SignInAsync(data);

                report("Converting the setup file to an .intunewin package.");
                // Task.Run moves ConvertPackage onto the thread pool, so the conversion does not
                // hold the calling thread.
                intunewin = await Task.Run(() => new Converter().ConvertPackage(actionData.File.LocalPath, null, null));
                // Open extracts the encrypted content into the work folder that the finally block
                // deletes, so the package object is usable only until Publish returns.
                var package = IntuneWinPackage.Open(intunewin, work);
                var app = Win32AppBuilder.Build(svmData, package, connection.System.MaxDetectionRules);

                // The upload delegate and report are passed in, so the publisher's progress goes
                // through the same log and progress callback.
                var id = await new Win32AppPublisher(connection.Client, AzureStorageClient.UploadFileToAzureStorageAsync, report).PublishAsync(app, package);
                return new Response<IPluginResult>(new IntuneResult { PackageId = id, IntuneServer = connection.System.ConnectionName });
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<IPluginResult>(null) { Error = new Error { Exception = ex, Message = Message(ex) } };
            }
            finally
            {
                // Cleanup runs on success and on failure alike.
                if (Directory.Exists(work))
                    Directory.Delete(work, true);
                if (intunewin != null && File.Exists(intunewin))
                {
                    // The package and the Output folder that IntuneWinConverter made for it beside the setup file.
                    File.Delete(intunewin);
                    var output = Path.GetDirectoryName(intunewin);
                    // The folder is removed only when nothing else is left in it, so other files
                    // there are kept.
                    if (!Directory.EnumerateFileSystemEntries(output).Any())
                        Directory.Delete(output);
                }
            }
        }

        /// <summary>
        /// Assigns the app as the rows say, one Graph assignment each; a row whose intent and
        /// target the app has already is not added twice.
        /// </summary>
        public async Task<Response<IPluginResult>> Approve(IDistributionSystemData data, Guid packageId, List<IntuneAssignmentsModel> actionData, IPatchPublisherSettings settings)
        {
            try
            {
                var connection = await IntuneConnection.SignInAsync(data);
                var app = connection.Client.DeviceAppManagement.MobileApps[packageId.ToString()];
                // Fetching the app first makes an unknown packageId fail with Graph's error before
                // any assignment is added.
                var found = await app.Request().GetAsync();
                var existing = (await app.Assignments.Request().GetAsync()).Select(AssignmentBuilder.Key).ToList();
                // Null rows are treated as none: nothing is assigned, but the app is still
                // returned.
                var assignments = AssignmentBuilder.Build(actionData ?? new List<IntuneAssignmentsModel>());
                Logger.Info($"Assigning '{found.DisplayName}' ({found.Id}) to {assignments.Count} group(s).");
                // Only keys not already on the app are sent, so approving the same rows again adds
                // nothing.
                foreach (var assignment in assignments.Where(a => !existing.Contains(AssignmentBuilder.Key(a))))
                    await app.Assignments.Request().AddAsync(assignment);
                // Returns the id Graph reports for the app rather than the packageId argument.
                return new Response<IPluginResult>(new IntuneResult { PackageId = found.Id, IntuneServer = connection.System.ConnectionName });
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<IPluginResult>(null) { Error = new Error { Exception = ex, Message = Message(ex) } };
            }
        }

        /// <summary>Graph's own error message where there is one.</summary>
        private static string Message(Exception ex) =>
            ex is ServiceException service && !string.IsNullOrEmpty(service.Error?.Message) ? service.Error.Message : ex.Message;
    }
}
