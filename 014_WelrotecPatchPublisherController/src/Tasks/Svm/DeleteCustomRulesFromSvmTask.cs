/*
 * Asks the SVM client to delete the custom rules described by a CustomRulesData and returns its
 * SvmResult response, reporting start and finish through the callback. Client exceptions are
 * logged by the inner method and returned with null Data and an Error. The outer catch wraps
 * anything that escapes, such as callback exceptions, without logging.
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

    public class DeleteCustomRulesFromSvmTask
    {
        public async Task<Response<SvmResult>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, CustomRulesData data, Action<string> reportMessage)
        {
            try
            {
                reportMessage($"Deleting custom rules data from SVM started.");

                var result = await DeleteCustomRulesDetailsFromSvm<T>(settings, data);

                // Null Data selects the failure message; the response itself is returned
                // unchanged.
                reportMessage(result.Data != null ? $"Deleting custom rules data from SVM completed." : "Unable to delete custom rules data from SVM.");

                return result;

            }
            catch (Exception ex)
            {
                return new Response<SvmResult>(null)
                {
                    Error = new Error()
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }

        }

        private async Task<Response<SvmResult>> DeleteCustomRulesDetailsFromSvm<T>(IPatchPublisherSettings settings, CustomRulesData data)
        {
            try
            {
                // A new CancellationToken never signals cancellation, so the request cannot be
                // cancelled from this task.
                var svmClient = new SvmClient(settings, new CancellationToken());

                return await svmClient.DeleteCustomRules<SvmResult>(data);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                return new Response<SvmResult>(null)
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
