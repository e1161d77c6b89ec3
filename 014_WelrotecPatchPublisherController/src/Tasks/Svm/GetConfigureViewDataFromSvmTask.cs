/*
 * Fetches the configure view list from SVM and returns it as a Response<SvmCheckLoginResult>. The
 * public method brackets the private fetch with start and end progress messages. The private
 * method builds an SvmClient with a token that is never cancelled and converts any exception into
 * a logged Response with null Data and the exception in Error. Failures are handed back as values
 * rather than thrown.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetConfigureViewDataFromSvmTask
    {
        public async Task<Response<SvmCheckLoginResult>> ExecuteTaskAsync(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching Configure View list from SVM started.");
                var response = await GetConfigureViewDataFromSvm(settings, reportMessage);

                // Completed or failed is chosen from Data alone: a null Data means failure,
                // whatever Error holds.
                reportMessage(response.Data!= null? "Fetching configure view list from SVM completed." : "Fetching configure view list from SVM failed.");
                return response;
            }
            catch (Exception ex)
            {
                // Only exceptions from reportMessage, or from reading Data off a null response,
                // land here, and they are returned without logging.
                return new Response<SvmCheckLoginResult>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<SvmCheckLoginResult>> GetConfigureViewDataFromSvm(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                // This token never signals cancellation, so the fetch cannot be cancelled from
                // here.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings,cancellationToken);
                return await svmClient.GetConfigureViewFromSvm();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<SvmCheckLoginResult>(data: null)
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
