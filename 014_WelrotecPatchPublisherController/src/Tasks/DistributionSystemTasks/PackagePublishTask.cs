/*
 * Publishes a package through a distribution plugin and turns any exception into a Response with
 * null Data and the error attached. The file's extension picks the plugin: .pkg files go to one
 * fixed plugin id, all others to the plugin named by data.PluginId.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class PackagePublishTask
    {
        public async Task<Response<IPluginResult>> ExecuteTaskAsync(
                                                IDistributionSystemData data,
                                                IActionData actionData,
                                                IPatchPublisherSettings settings)
        {
            try
            {
                PluginHost pluginHost = new PluginHost();
                // string.Equals is ordinal and case-sensitive, so only a lowercase ".pkg" takes
                // this branch; "App.PKG" or a null name, for which GetExtension returns null,
                // falls through to data.PluginId.
                if (string.Equals(Path.GetExtension(actionData.File.OriginalName), ".pkg")) // Required for MacOS Intune
                {
                    // This branch ignores data.PluginId and needs the fixed plugin to implement
                    // IMacDistributionPlugin; otherwise the cast throws and the catch reports it.
                    IMacDistributionPlugin distributionPlugin = (IMacDistributionPlugin)pluginHost.GetInstanceById("323517ba-caf0-447e-9878-97ad3dbfc0fb");
                    return await distributionPlugin.Publish(data, actionData, settings);
                }
                else
                {
                    IDistributionPlugin distributionPlugin = (IDistributionPlugin)pluginHost.GetInstanceById(data.PluginId);
                    return await distributionPlugin.Publish(data, actionData, settings);
                }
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
