/*
 * Tests a service connection through SvmClient.TestAdminStudioConnection and returns a
 * Response<bool> whose Data is true on success. The public method reports start and outcome
 * messages around the private test. On failure, the outcome message carries the error text. The
 * test uses a client with a token that is never cancelled, and any exception becomes a logged
 * Response with false Data and the exception in Error.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class TestServiceConnectionTask
    {
        public async Task<Response<bool>> ExecuteTaskAsync(IServiceConnectionContext data, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Testing service connection details to SVM started.");
                var response = await TestServiceConnection(data, settings, reportMessage);
                // When Data is false, the message appends Error's message, or "Connection test
                // failed" when no Error is set.
                reportMessage(response.Data ? "Testing service connection details to SVM completed." : "Unable to save service connection details to SVM : "+ (response.Error?.Message ?? "Connection test failed"));
                return response;
            }
            catch (Exception ex)
            {
                // This is reached only if the test returns a null response or a progress callback
                // throws. Unlike the sibling tasks, the exception text is reported before
                // returning false.
                reportMessage("Unable to save system connection details to SVM : "+ex.Message);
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

        private async Task<Response<bool>> TestServiceConnection(IServiceConnectionContext data, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {

                // A token constructed with false is never cancelled.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
                return await svmClient.TestAdminStudioConnection(data);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // Failure is Data false with the exception in Error, which the outer method's
                // message then shows.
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
