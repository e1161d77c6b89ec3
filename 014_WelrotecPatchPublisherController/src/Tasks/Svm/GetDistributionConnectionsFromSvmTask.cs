/*
 * Fetches distribution connections from SVM. The caller chooses the item type T, which passes
 * through to the client as SvmDataResult<T>. The public method reports start and end messages
 * around the private fetch. The fetch builds an SvmClient with a token that is never cancelled,
 * and any exception becomes a logged Response with null Data and the exception in Error, so
 * nothing is thrown to the caller.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.SvmService;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using static Welrotec.PatchPublisher.Logging.Logging;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetDistributionConnectionsFromSvmTask
    {
        public async Task<Response<SvmDataResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching distribution connections from  SVM started.");
                var response = await GetDistributionConnectionsFromSvm<T>(settings, reportMessage);

                // Success is judged only by Data being non-null.
                reportMessage(response.Data != null ? "Fetching distribution connections from SVM completed." : "Fetching distribution connections from  SVM failed.");
                return response;
            }
            catch (Exception ex)
            {
                // This is reached only when reportMessage throws or the fetch yields a null
                // response, because the fetch catches its own exceptions. Nothing is logged on
                // this path.
                return new Response<SvmDataResult<T>>(data: null)
                {
                    Error = new Error
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private async Task<Response<SvmDataResult<T>>> GetDistributionConnectionsFromSvm<T>(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                // A token constructed with false is never cancelled, so the client's request runs
                // to completion or failure.
                var cancellationToken = new CancellationToken(false);
                var svmClient = new SvmClient(settings, cancellationToken);

                return await svmClient.GetDistributionConnectionsFromSvm<T>();

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Response<SvmDataResult<T>>(data: null)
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
