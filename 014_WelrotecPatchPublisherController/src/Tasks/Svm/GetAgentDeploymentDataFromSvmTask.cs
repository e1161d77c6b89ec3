/*
 * Fetches host agent deployment details from the SVM server as an SvmDataResult of
 * SvmHostAgentDetail, with start and end messages sent through a callback. Both methods signal
 * failure by returning null rather than a Response with Error set. Callers must therefore check
 * the returned Response itself for null. GetAgentDeploymentData is public, so it can also be
 * called directly without the messages.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetAgentDeploymentDataFromSvmTask
    {
        public async Task<Response<SvmDataResult<SvmHostAgentDetail>>> ExecuteTaskAsync(IPatchPublisherSettings settings,
            Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching Host agent details from SVM started.");
                var response = await GetAgentDeploymentData(settings, reportMessage);
                // The check is on the Response, not its Data, because null is this class's failure
                // value. A non-null Response with empty Data is still reported as completed.
                reportMessage(response != null
                    ? "Fetching host agent details  from SVM completed."
                    : "Fetching host agent details  from SVM failed.");
                return response;
            }
            catch (Exception)
            {
               // An exception here, for example from a null reportMessage, is swallowed without
               // logging and also yields null.
               return null;
            }
        }


        public async Task<Response<SvmDataResult<SvmHostAgentDetail>>> GetAgentDeploymentData(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // The client call takes no arguments, so what is requested depends only on the
                // settings given to the client.
                var result = await svmClient.GetAgentDeploymentDataFromSvm();
                return result;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // The exception details go only to the log; the caller sees just null.
                return null;
            }
        }
    }
}
