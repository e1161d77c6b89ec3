/*
 * Asks the SVM client to delete the distribution-system connection details described by a
 * ConnectionRequestContext, reporting start and finish through the callback. The inner method logs
 * client exceptions and returns them as a false Response with an Error. The outer catch wraps
 * exceptions that escape it, such as ones from the callback, without logging them. The end message
 * is chosen from the Response's Data flag.
 */
namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using SvmService;
    using Core;
    using Core.Contexts.Svm;
    using Core.Settings;
    using static Welrotec.PatchPublisher.Logging.Logging;

    public class DeleteConnectionFromSvmTask
    {
        public async Task<Response<bool>> ExecuteTaskAsync(ConnectionRequestContext data, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage($"Deleting distribution system connection details from SVM started.");

                var result = await DeleteConnectionDetailsFromSvm(data, settings);

                // The response is returned exactly as the client produced it, Error included; only
                // the progress message depends on Data.
                reportMessage(result.Data ? $"Deleting distribution system connection details from SVM completed." : "Unable to delete distribution connection details from SVM.");

                return result;
            }
            catch (Exception ex)
            {
                return new Response<bool>(false)
                {
                    Error = new Error()
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<bool>> DeleteConnectionDetailsFromSvm(ConnectionRequestContext data, IPatchPublisherSettings settings)
        {
            try
            {
                // A new CancellationToken never signals cancellation, so the delete cannot be
                // cancelled from this task.
                var svmClient = new SvmClient(settings, new CancellationToken());

                return await svmClient.DeleteConnection(data);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                return new Response<bool>(false)
                {
                    Error = new Error()
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }
    }
}
