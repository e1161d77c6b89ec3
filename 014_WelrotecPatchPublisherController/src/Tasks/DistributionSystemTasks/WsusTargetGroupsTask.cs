/*
 * Asks the plugin named by data.PluginId for its computer target groups and returns them in a
 * Response, or a Response with null Data and the exception in Error.
 */
using System;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Microsoft.UpdateServices.Administration;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class WsusTargetGroupsTask
    {
        public async Task<Response<IComputerTargetGroup>> ExecuteTaskAsync(
                                                IDistributionSystemData data,
                                                Action<string> reportMessage)
        {
            try
            {
                reportMessage.Invoke("Fetching target groups.");
                PluginHost pluginHost = new PluginHost();

                ISupportWsusTargetGroups distributionPlugin = (ISupportWsusTargetGroups)pluginHost.GetInstanceById(data.PluginId);

                // The plugin returns a single IComputerTargetGroup from the UpdateServices
                // administration API rather than a collection, and receives no settings, only the
                // data and the progress callback.
                IComputerTargetGroup groups = await distributionPlugin.GetTargetGroups(data, reportMessage);
                reportMessage.Invoke("Finished fetching target groups.");

                return new Response<IComputerTargetGroup>(groups);
            }
            catch (Exception ex)
            {
                return new Response<IComputerTargetGroup>(null)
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
