/*
 * Fetches scan results for one device from the SVM server, shaped by a HostConfigRequestContext,
 * and returns them as a Response of HostScanResult<T>. No progress messages are sent. A new
 * SvmClient is created per call, and any exception is logged and returned as a Response with null
 * Data and the exception in Error.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    internal class GetHostScanResultsFromSvmTask
    {
        public async Task<Response<HostScanResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, string nsiDeviceId, 
           HostConfigRequestContext hostConfigRequest, Action<string> reportMessage)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // The device id and request context are passed to the client unchanged; this
                // method does no validation of either.
                var response = await svmClient.GetHostScanResultsFromSvm<T>(nsiDeviceId, hostConfigRequest);
                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                return new Response<HostScanResult<T>>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
