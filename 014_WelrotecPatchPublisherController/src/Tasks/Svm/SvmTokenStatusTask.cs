/*
 * Asks SVM whether the configured token is active and reports the outcome through the caller's
 * message callback. The private SvmTokenStatus makes the client call and converts exceptions into
 * a false response with Error, so ExecuteTaskAsync normally gets a response back and only reports
 * on its Data.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class SvmTokenStatusTask
    {
        public async Task<Response<bool>> ExecuteTaskAsync(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching token status from SVM started.");
                var response = await SvmTokenStatus(settings);
                // A client failure caught in SvmTokenStatus also yields Data false, so it is
                // reported here as inactive; the Error on the returned response tells the two
                // cases apart.
                reportMessage(response.Data ? "SVM token status is active" : "SVM token status is inactive");
                return response;
            }
            catch (Exception ex)
            {
                // Reached when something escapes SvmTokenStatus, for example an exception thrown
                // by reportMessage itself.
                reportMessage("Unable to fetch token status from SVM : " + ex.Message);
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

        private async Task<Response<bool>> SvmTokenStatus(IPatchPublisherSettings settings)
        {
            try
            {
                SvmClient svmClient = new SvmClient(settings, new CancellationToken());
                return await svmClient.GetSvmTokenStatus();
            }
            catch (Exception ex)
            {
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
