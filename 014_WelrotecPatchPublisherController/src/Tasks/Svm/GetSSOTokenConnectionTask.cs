/*
 * Runs an SVM token step behind the same start and completion messages as the other SVM tasks. The
 * private helper constructs an SvmClient from the settings and returns a Response holding
 * String.Empty. ExecuteTaskAsync checks only whether that Response is null, so the completed
 * message is sent whenever the helper returns normally. Exceptions are logged in the helper and
 * returned in Error from both methods.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetSSOTokenConnectionTask
    {
        public async Task<Response<string>> ExecuteTaskAsync(IPatchPublisherSettings settings,Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching token from SVM server started.");

                var response = await GetSSOTokenFromSvm(settings, reportMessage);

                // The helper's error response is also non-null, so this check reports completion
                // in that case too; Error must be read to tell the two apart.
                reportMessage(response != null
                    ? "Fetching token from SVM server completed."
                    : "Fetching token from SVM server failed.");
                return response;
            }
            catch (Exception exception)
            {
                // This is reached when reportMessage is null or throws; the exception is returned
                // in Error without logging.
                return new Response<string>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
        private async Task<Response<string>> GetSSOTokenFromSvm(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                // An exception from constructing the client is logged and returned by the catch
                // below, using the parameterless Response.
                var svmClient = new SvmClient(settings, CancellationToken.None);
                return  new Response<string>(String.Empty);
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                return new Response<string>() { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
