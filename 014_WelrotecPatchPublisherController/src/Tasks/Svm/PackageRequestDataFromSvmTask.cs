/*
 * Sends package request data from a ByopPackageRequestContext to SVM and returns the client's
 * Response<string>. ExecuteTaskAsync reports start and end messages around the private sender. The
 * sender creates an SvmClient with a token that is never cancelled and turns any exception into a
 * logged Response with null Data and the exception in Error. Failures reach the caller as values,
 * not exceptions.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using static Welrotec.PatchPublisher.Logging.Logging;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class PackageRequestDataFromSvmTask
    {
        public async Task<Response<string>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, ByopPackageRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Sending Package request data started.");
                var response = await SendPackageRequestData<T>(settings, requestContext, reportMessage);

                // The completed or failed message depends only on whether Data is null.
                reportMessage(response.Data != null ? "Sending Package request completed." : "Sending Package request failed.");
                return response;
            }
            catch (Exception ex)
            {
                // The sender catches its own exceptions, so only a throwing reportMessage or a
                // null response leads here. The exception is returned without logging.
                return new Response<string>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<string>> SendPackageRequestData<T>(IPatchPublisherSettings settings,
            ByopPackageRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                // A token constructed with false never signals cancellation.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);
                return await svmClient.SendPackageRequestData<string>(requestContext, false);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<string>(data: null)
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
