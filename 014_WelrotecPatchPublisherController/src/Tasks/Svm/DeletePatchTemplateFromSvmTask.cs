/*
 * Asks the SVM client to delete the patch template described by a PatchTemplateData, typed by the
 * caller's T, and reports start and finish through the callback. The inner method logs client
 * exceptions and returns default(T) with an Error. The outer catch wraps anything that escapes,
 * such as callback exceptions, without logging.
 */
namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using SvmService;
    using Core;
    using Core.Model.Patch;
    using Core.Settings;
    using static Welrotec.PatchPublisher.Logging.Logging;

    public class DeletePatchTemplateFromSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, PatchTemplateData data, Action<string> reportMessage)
        {
            try
            {
                reportMessage($"Deleting patch template details from SVM started.");

                var result = await DeletePatchTemplateDetailsFromSvm<T>(settings, data);

                // For a reference type T, the failure paths carry null Data, which selects the
                // "Unable" message; the response is returned unchanged.
                reportMessage(result.Data != null ? $"Deleting patch template details from SVM completed." : "Unable to delete patch template details from SVM.");

                return result;
            }
            catch (Exception ex)
            {
                return new Response<T>(default(T))
                {
                    Error = new Error()
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<T>> DeletePatchTemplateDetailsFromSvm<T>(IPatchPublisherSettings settings, PatchTemplateData data)
        {
            try
            {
                // A new CancellationToken never signals cancellation, so the delete cannot be
                // cancelled from this task.
                var svmClient = new SvmClient(settings, new CancellationToken());

                return await svmClient.DeletePatchTemplate<T>(data);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                return new Response<T>(default(T))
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
