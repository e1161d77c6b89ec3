/*
 * Unsubscribes a patch in SVM through SvmClient and reports the result through the caller's
 * message callback. UnsubscribePatch makes the client call and turns exceptions into a logged
 * false response with Error. ExecuteTaskAsync then reports success, or the error message, based on
 * that response's Data.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class UnsubscribePatchToSvmTask
    {
        public async Task<Response<bool>> ExecuteTaskAsync(IPatchPublisherSettings settings, PatchUnsubscriptionData patchUnsubscriptionData, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Unsubscribing Patch to SVM started.");
                var response = await UnsubscribePatch(settings, patchUnsubscriptionData);
                // When Data is false the message takes response.Error.Message; if Error is null
                // this throws, and the catch below reports that exception and returns it instead.
                reportMessage(response.Data ? "Patch is unsubscribed" : "Unable to unsubscribe the patch to SVM : " + response.Error.Message);
                return response;
            }
            catch (Exception ex)
            {
                reportMessage("Unable to unsubscribe the patch to SVM : " + ex.Message);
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

        private async Task<Response<bool>> UnsubscribePatch(IPatchPublisherSettings settings, PatchUnsubscriptionData patchUnsubscriptionData)
        {
            try
            {
                // A new client is built for each call; the default CancellationToken can never be
                // cancelled.
                SvmClient svmClient = new SvmClient(settings, new CancellationToken());
                return await svmClient.UnsubscribePatch(patchUnsubscriptionData);
            }
            catch (Exception ex)
            {
                // Logged here because the caller receives only the Error, and ExecuteTaskAsync
                // reports just its message.
                Logging.Logging.Logger.LogException(ex);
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
