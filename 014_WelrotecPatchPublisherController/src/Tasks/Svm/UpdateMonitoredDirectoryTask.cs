/*
 * Updates a monitored directory through an AdminStudioClient built from the settings, and reports
 * progress as ProgressData messages before and after the call. The client's response is returned
 * as it is, successful or not. Any exception is reported, logged and rethrown, so callers must
 * handle both a failed response and a thrown error.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.AdminStudio;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class UpdateMonitoredDirectoryTask
    {
        public async Task<MonitoredDirectoryResponse> ExecuteTaskAsync(
            MonitoredDirectoryContext context, 
            IPatchPublisherSettings settings,
            Action<ProgressData> reportMessage)
        {
            try
            {
                reportMessage(new ProgressData { Message = "Updating monitored directory in AdminStudio..." });

                // The client is disposed when the block ends, even if the awaited update throws.
                using (var client = new AdminStudioClient(settings))
                {
                    var response = await client.UpdateMonitoredDirectoryAsync(context);
                    
                    // A null response is treated as failure, like Success being false. Either way
                    // it is still returned, so the caller can receive null.
                    if (response != null && response.Success)
                    {
                        reportMessage(new ProgressData { Message = $"Monitored directory updated successfully. ID: {response.MonitoredDirectoryId}" });
                    }
                    else
                    {
                        reportMessage(new ProgressData { Message = "Failed to update monitored directory." });
                    }
                    
                    return response;
                }
            }
            catch (Exception ex)
            {
                // The exception is rethrown after reporting and logging instead of being wrapped
                // in a response.
                reportMessage(new ProgressData { Message = $"Error updating monitored directory: {ex.Message}" });
                Logger.LogException(ex);
                throw;
            }
        }
    }
}
