/*
 * Approves a published package through the plugin chosen by data.PluginId, passing the package id,
 * assignment list and settings straight through. The plugin's own Response is returned unchanged;
 * only exceptions, including a failed cast to IDistributionPlugin, become a Response with null
 * Data and an Error holding the exception and its message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Constants;
using Welrotec.PatchPublisher.Core.Exceptions;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class PackageApproveTask
    {
        public async Task<Response<IPluginResult>> ExecuteTaskAsync(
                                                IDistributionSystemData data,
                                                Guid packageId,
                                                List<IntuneAssignmentsModel> actionData,
                                                IPatchPublisherSettings settings)
        {
            try
            {
                PluginHost pluginHost = new PluginHost();

                IDistributionPlugin distributionPlugin = (IDistributionPlugin)pluginHost.GetInstanceById(data.PluginId);
                // Awaiting inside the try means faults from the asynchronous approval are caught
                // here too, not only synchronous ones.
                return await distributionPlugin.Approve(data, packageId, actionData, settings);
            }
            catch (Exception ex)
            {
                return new Response<IPluginResult>(null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }
    }
}
