/*
 * Fetches organization groups from the plugin named by data.PluginId and wraps them in a Response.
 * It follows the same steps and progress texts as the assignment-group task, but passes no group
 * name or request flag.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class WorkspaceOneOrganizationGroupTask
    {
        public async Task<Response<IEnumerable<ITargetGroup>>> ExecuteTaskAsync(
                                                IDistributionSystemData data,
                                                IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage.Invoke("Fetching assignment groups.");
                PluginHost pluginHost = new PluginHost();

                // A plugin lacking ISupportOrganizationGroups makes this direct cast throw; that,
                // like a null reportMessage, ends in the catch as an error Response with null
                // Data.
                ISupportOrganizationGroups distributionPlugin = (ISupportOrganizationGroups)pluginHost.GetInstanceById(data.PluginId);

                IEnumerable<ITargetGroup> groups = await distributionPlugin.GetOrganizationGroups(data, settings, reportMessage);
                reportMessage.Invoke("Finished fetching assignment groups.");

                return new Response<IEnumerable<ITargetGroup>>(groups);
            }
            catch (Exception ex)
            {
                return new Response<IEnumerable<ITargetGroup>>(null)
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
