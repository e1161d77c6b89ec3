/*
 * Exposes the controller's operations as async methods. Each one builds a fresh task object,
 * passes it the caller's context and settings, and awaits its Response. Most methods hand the task
 * ReportMessage, so progress text goes out through the base class's PostMessage; the
 * monitored-directory methods adapt a callback object to its Message string instead. The
 * distribution-system methods share one preamble: they take the stored connection settings JSON,
 * or serialize the whole data object when that is empty, read a plugin id from it, and return
 * early without running a task when no id is found. This class holds no fields of its own, so
 * calls share nothing beyond what BaseAction keeps.
 */
using Welrotec.PatchPublisher.Controller.Tasks;
using Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks;
using Welrotec.PatchPublisher.Controller.Tasks.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Extensions;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller
{
    public class PatchPublisherAction : BaseAction, IPatchPublisherAction
    {
        /// <summary>
        /// Passes the logger and progress sink to BaseAction unchanged.
        /// </summary>
        public PatchPublisherAction(ILog logger, IProgress<ProgressData> progress) : base(logger, progress)
        {
        }

        public async Task<Response<string>> TestSvmConnection(ISvmTestConnectionContext connectionContext)
        {
            // Validate inputs
            connectionContext.ThrowIfNull("Invalid SVM connection details.");
            // A new TestSvmConnectionTask is created on every call, so no task instance is reused
            // between requests; the null guard runs before it is built.
            return await new TestSvmConnectionTask().ExecuteTaskAsync(connectionContext, ReportMessage);
        }

        public async Task<Response<string>> PostSSOLogin(ISvmTestConnectionContext connectionContext, ISSOLoginRequestContext requestContext)
        {
            connectionContext.ThrowIfNull("Invalid SVM connection details.");
            // Only the connection context is guarded here; requestContext goes to the task as it
            // is.
            return await new SSOLoginConnectionTask().ExecuteTaskAsync(connectionContext, requestContext, ReportMessage);
        }

        /// <summary>
        /// Task to delete the connection from SVM
        /// </summary>
        /// <param name="connectionContext"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public async Task<Response<bool>> DeleteDistributionConnectionFromSvm(ConnectionRequestContext connectionContext, IPatchPublisherSettings settings)
        {
            connectionContext.ThrowIfNull("Invalid distribution system connection details.");
            // The task's Response<bool> is returned unchanged, and settings gets no check of its
            // own here.
            return await new DeleteConnectionFromSvmTask().ExecuteTaskAsync(connectionContext, settings, ReportMessage);
        }

        public async Task<Response<bool>> SvmCheckIn()
        {
            // Takes no inputs; the task receives only the ReportMessage callback.
            return await new SvmCheckInTask().ExecuteTaskAsync(ReportMessage);
        }

        public async Task<Response<bool>> RestartDaemonService()
        {
            return await new RestartDaemonServiceTask().ExecuteTaskAsync(ReportMessage);
        }

        public async Task<Response<bool>> SvmTokenStatus(IPatchPublisherSettings settings)
        {
            return await new SvmTokenStatusTask().ExecuteTaskAsync(settings, ReportMessage);
        }

        public async Task<MonitoredDirectoryResponse> CreateMonitoredDirectoryAsync(MonitoredDirectoryContext context, IPatchPublisherSettings settings)
        {
            CreateMonitoredDirectoryTask task = new CreateMonitoredDirectoryTask();
            // The task reports through a callback that receives an object rather than a string, so
            // the lambda pulls out its Message and forwards it to ReportMessage.
            return await task.ExecuteTaskAsync(context, settings, x => { ReportMessage(x.Message); });
        }

        public async Task<MonitoredDirectoryResponse> UpdateMonitoredDirectoryAsync(MonitoredDirectoryContext context, IPatchPublisherSettings settings)
        {
            UpdateMonitoredDirectoryTask task = new UpdateMonitoredDirectoryTask();
            // Uses the same callback adaptation as CreateMonitoredDirectoryAsync.
            return await task.ExecuteTaskAsync(context, settings, x => { ReportMessage(x.Message); });
        }

        public async Task<Response<bool>> Save(IPatchPublisherSettings settings)
        {
            return await new PatchPublisherSaveTask().ExecuteTaskAsync(settings, ReportMessage);
        }

        public async Task<Response<bool>> SaveIntuneDistributionConnection(IDistributionSystemTestConnectionContext connectionContext, IPatchPublisherSettings settings)
        {
            // Saves the Intune connection straight through SaveConnectionToSvmTask, with no
            // connection test and no ReportMessage callback, whereas TestDistributionConnection
            // saves only after a test passes.
            return await new SaveConnectionToSvmTask().SaveIntuneConnectionDetailsToSvm(connectionContext.DistributionSystem, settings);
        }

        public async Task<Response<bool>> TestDistributionConnection(IDistributionSystemTestConnectionContext connectionContext, IPatchPublisherSettings settings)
        {
            // Prefer the stored connection settings JSON; when it is null or empty, the whole
            // DistributionSystem object is serialized with indentation so the plugin id can still
            // be read from it.
            var connectionSettings = connectionContext.DistributionSystem.ConnectionSettings;
            if (string.IsNullOrEmpty(connectionSettings))
            {
                connectionSettings = JsonConvert.SerializeObject(connectionContext.DistributionSystem, Formatting.Indented);
            }

            // The plugin id is read from the JSON text; an empty result means there is no plugin
            // to hand this connection to.
            var pluginId = DistributionSystemExtensions.GetPluginIdFromString(connectionSettings);
            if (string.IsNullOrEmpty(pluginId))
            {
                // Without a plugin id the call ends as Response<bool>(false), and nothing is
                // reported through ReportMessage.
                return new Response<bool>(false);
            }

            // The task receives a DistributionSystemData rebuilt from just the plugin id and the
            // settings string, not the caller's original object.
            var ds = new DistributionSystemData(pluginId, connectionSettings);
            var testResult = await new TestDistributionSystemConnectionTask().ExecuteTaskAsync(ds, settings, ReportMessage);

            // Data carries the test outcome; only a passing test goes on to save the connection.
            if (testResult.Data)
            {
                // Report the success back
                ReportMessage($"Connection to {connectionContext.DistributionSystem.DistributionType.GetEnumDescription()} succeeded.");

                // On success, the result of the save is returned, not the result of the test.
                // IsNewConnection picks AddNew or Update, and OldConnectionName is passed along
                // for the save task.
                return await new SaveConnectionToSvmTask().ExecuteTaskAsync(connectionContext.DistributionSystem, settings, connectionContext.IsNewConnection
                        ? SvmConnectionActionType.AddNew : SvmConnectionActionType.Update, connectionContext.OldConnectionName, ReportMessage);
            }

            ReportMessage($"Connection to {connectionContext.DistributionSystem.DistributionType.GetEnumDescription()} failed.");
            // A failed test returns the test's own response, so whatever it carries reaches the
            // caller unchanged.
            return testResult;
        }

        public async Task<Response<bool>> TestServiceConnection(IServiceConnectionContext connectionContext, IPatchPublisherSettings settings)
        {
            // Validate inputs
            connectionContext.ThrowIfNull("Invalid SVM connection details.");

            return await new TestServiceConnectionTask().ExecuteTaskAsync(connectionContext, settings, ReportMessage);
        }

        /// <summary>
        /// Get all target group in Microsoft Graph for Intune
        /// </summary>
        /// <param name="connectionContext"></param>
        /// <param name="settings"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<ITargetGroup>>> GetAssignmentGroups(IDistributionSystemContext connectionContext, IPatchPublisherSettings settings, string groupName = null, bool newRequest = true)
        {
            // Same preamble as TestDistributionConnection, but reading from the context's
            // DistributionSystemData.
            var connectionSettings = connectionContext.DistributionSystemData.ConnectionSettings;
            if (string.IsNullOrEmpty(connectionSettings))
            {
                connectionSettings = JsonConvert.SerializeObject(connectionContext.DistributionSystemData, Formatting.Indented);
            }

            var pluginId = DistributionSystemExtensions.GetPluginIdFromString(connectionSettings);
            if (string.IsNullOrEmpty(pluginId))
            {
                // Null data with no Error set is how a missing plugin id shows up to the caller
                // here.
                return new Response<IEnumerable<ITargetGroup>>(null);
            }

            // groupName and newRequest go to the task unchanged; by default groupName is null and
            // newRequest is true.
            return await new AssignmentGroupsTask().ExecuteTaskAsync(new DistributionSystemData(pluginId, connectionSettings), settings, ReportMessage, groupName, newRequest);
        }

        /// <summary>
        /// Get all target group for Workspace ONE
        /// </summary>
        /// <param name="connectionContext"></param>
        /// <param name="settings"></param>
        /// <returns></returns>
        public async Task<Response<IEnumerable<ITargetGroup>>> GetOrganizationGroups(IDistributionSystemContext connectionContext, IPatchPublisherSettings settings)
        {
            var connectionSettings = connectionContext.DistributionSystemData.ConnectionSettings;
            if (string.IsNullOrEmpty(connectionSettings))
            {
                connectionSettings = JsonConvert.SerializeObject(connectionContext.DistributionSystemData, Formatting.Indented);
            }

            var pluginId = DistributionSystemExtensions.GetPluginIdFromString(connectionSettings);
            if (string.IsNullOrEmpty(pluginId))
            {
                // This is the only method here that sets an Error message when the plugin id is
                // missing; the others return null or false data alone.
                return new Response<IEnumerable<ITargetGroup>>(null)
                {
                    Error = new Error { Message = "Failed to get Workspace ONE plugin." }
                };
            }

            return await new WorkspaceOneOrganizationGroupTask().ExecuteTaskAsync(new DistributionSystemData(pluginId, connectionSettings), settings, ReportMessage);
        }

        /// <summary>
        /// Get all target groups for WSUS
        /// </summary>
        /// <param name="connectionContext"></param>
        /// <returns></returns>
        public async Task<Response<IComputerTargetGroup>> GetWsusTargetGroups(IDistributionSystemContext connectionContext)
        {
            var connectionSettings = connectionContext.DistributionSystemData.ConnectionSettings;
            if (string.IsNullOrEmpty(connectionSettings))
            {
                connectionSettings = JsonConvert.SerializeObject(connectionContext.DistributionSystemData, Formatting.Indented);
            }

            var pluginId = DistributionSystemExtensions.GetPluginIdFromString(connectionSettings);
            if (string.IsNullOrEmpty(pluginId))
            {
                return new Response<IComputerTargetGroup>(null);
            }

            // Unlike the other group lookups, no settings are passed, only the rebuilt data and
            // ReportMessage.
            return await new WsusTargetGroupsTask().ExecuteTaskAsync(new DistributionSystemData(pluginId, connectionSettings), ReportMessage);
        }

        public async Task<Response<Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IPluginResult>> PublishPackage(IDistributionSystemContext connectionContext, IActionData publishData, IPatchPublisherSettings settings)
        {
            var connectionSettings = connectionContext.DistributionSystemData.ConnectionSettings;
            if (string.IsNullOrEmpty(connectionSettings))
            {
                connectionSettings = JsonConvert.SerializeObject(connectionContext.DistributionSystemData, Formatting.Indented);
            }

            var pluginId = DistributionSystemExtensions.GetPluginIdFromString(connectionSettings);
            if (string.IsNullOrEmpty(pluginId))
            {
                return new Response<Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IPluginResult>(null);
            }

            // No ReportMessage callback is given, so publishing posts no progress messages through
            // this class.
            return await new PackagePublishTask().ExecuteTaskAsync(new DistributionSystemData(pluginId, connectionSettings), publishData, settings);
        }

        public async Task<Response<IFileCacheEntry>> CreateSdpPackage(ISdpFileRequestContext sdpFileRequestContext)
        {
            // No plugin-id preamble runs here, since the request carries no distribution-system
            // context.
            return await new CreateSdpFileNonPluginTask().ExecuteTaskAsync(sdpFileRequestContext);
        }

        public async Task<Response<Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IPluginResult>> ApprovePackage(IDistributionSystemContext connectionContext, Guid packageId, List<IntuneAssignmentsModel> publishData, IPatchPublisherSettings settings)
        {
            var connectionSettings = connectionContext.DistributionSystemData.ConnectionSettings;
            if (string.IsNullOrEmpty(connectionSettings))
            {
                connectionSettings = JsonConvert.SerializeObject(connectionContext.DistributionSystemData, Formatting.Indented);
            }

            var pluginId = DistributionSystemExtensions.GetPluginIdFromString(connectionSettings);
            if (string.IsNullOrEmpty(pluginId))
            {
                return new Response<Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.IPluginResult>(null);
            }

            // packageId and the Intune assignment list go to the task unchanged, together with the
            // rebuilt connection data.
            return await new PackageApproveTask().ExecuteTaskAsync(new DistributionSystemData(pluginId, connectionSettings), packageId, publishData, settings);
        }

        public async Task<Response<bool>> UpgradeTool()
        {
            // Runs with no inputs and no message callback.
            return await new PatchPublisherUpgradeTask().ExecuteTaskAsync();
        }

        #region Private Methods

        /// <summary>
        /// Report a message from the engine.
        /// </summary>
        /// <param name="message"></param>
        private void ReportMessage(string message)
        {
            // Every progress callback handed to a task in this class ends here, always with false
            // as PostMessage's second argument.
            PostMessage(message, false);
        }

        #endregion Private Methods
    }
}
