/*
 * Saves custom rules request data to SVM through an SvmClient and wraps the outcome in a
 * Response<SvmResult>. ExecuteTaskAsync reports start and end messages around the private helper.
 * The helper creates the client with a token that is never cancelled and turns any exception into
 * a logged Response whose Data is null and whose Error holds the exception. Callers therefore
 * receive failures as values rather than as thrown exceptions.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class CustomRulesRequestDataFromSvmTask
    {
        public async Task<Response<SvmResult>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, CustomRulesRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Saving Custom rules request data started.");
                var response = await SaveCustomRulesRequestData<T>(settings, requestContext, reportMessage);

                // The end message depends only on whether Data is null; Error is not consulted.
                reportMessage(response.Data != null ? "Saving Custom rules request completed." : "Saving Custom rules request failed.");
                return response;
            }
            catch (Exception ex)
            {
                // The helper catches its own exceptions, so this is reached only if reportMessage
                // throws or the helper's response is null. Exceptions caught here are returned
                // without being logged.
                return new Response<SvmResult>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<SvmResult>> SaveCustomRulesRequestData<T>(IPatchPublisherSettings settings,
            CustomRulesRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                // A token constructed with false never signals cancellation, so the SVM call runs
                // until it completes or fails.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
                return await svmClient.SaveCustomRulesRequestData<SvmResult>(requestContext, false);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<SvmResult>(data: null)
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
