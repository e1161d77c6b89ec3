/*
 * Fetches the groups a distribution plugin offers for assignment and returns them in a Response;
 * exceptions become a Response with an Error instead of propagating. The plugin is picked by
 * data.PluginId, and progress text goes out through reportMessage before and after the call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class AssignmentGroupsTask
    {
        public async Task<Response<IEnumerable<ITargetGroup>>> ExecuteTaskAsync(
                                                IDistributionSystemData data,
                                                IPatchPublisherSettings settings,
                                                Action<string> reportMessage, string groupName = null, bool newRequest = true)
        {
            try
            {
                reportMessage.Invoke("Fetching assignment groups.");
                PluginHost pluginHost = new PluginHost();

                // A direct cast, so a plugin that does not implement ISupportAssignmentGroups
                // raises InvalidCastException, which the catch below turns into an error Response.
                ISupportAssignmentGroups distributionPlugin = (ISupportAssignmentGroups)pluginHost.GetInstanceById(data.PluginId);

                // groupName and newRequest are passed through unchanged, null and true unless the
                // caller sets them.
                IEnumerable<ITargetGroup> groups = await distributionPlugin.GetAssignmentGroups(data, settings, reportMessage, groupName, newRequest);
                reportMessage.Invoke("Finished fetching assignment groups.");

                return new Response<IEnumerable<ITargetGroup>>(groups);
            }
            catch (Exception ex)
            {
                // On failure Data is null, and Error holds both the exception and its message.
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
