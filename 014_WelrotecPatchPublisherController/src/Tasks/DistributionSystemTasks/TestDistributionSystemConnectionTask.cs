/*
 * Checks that a distribution system can be reached by asking its plugin, chosen by data.PluginId,
 * to test the connection, logging the start, the end and any failure. The plugin's Response is
 * returned as is; an exception instead yields false with the exception attached.
 */
using System;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;

namespace Welrotec.PatchPublisher.Controller.Tasks.DistributionSystemTasks
{
    public class TestDistributionSystemConnectionTask
    {
        public async Task<Response<bool>> ExecuteTaskAsync(
                                                IDistributionSystemData data,
                                                IPatchPublisherSettings settings,
                                                Action<string> reportMessage)
        {
            try
            {
                Logger.Info("Executing TestDistributionSystemConnectionTask");

                PluginHost pluginHost = new PluginHost();

                IDistributionPlugin distributionPlugin = (IDistributionPlugin)pluginHost.GetInstanceById(data.PluginId);
                var testConnectionResult = await distributionPlugin.TestConnection(data, settings, reportMessage);

                // A false result only adds a log entry; the plugin's Error, which may be null, is
                // read through ?. and the Response is still returned unchanged.
                if (!testConnectionResult.Data)
                {
                    Logger.Error(testConnectionResult.Error?.Message);
                }

                Logger.Info("Finished executing TestDistributionSystemConnectionTask");
                return testConnectionResult;
            }
            catch (Exception ex)
            {
                // The exception is logged before being packed into the Response, so it is recorded
                // even if the caller ignores Error.
                Logger.LogException(ex);
                return new Response<bool>(false)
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
