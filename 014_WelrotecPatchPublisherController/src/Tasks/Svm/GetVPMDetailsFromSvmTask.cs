/*
 * Fetches VPM customization details from the SVM server for an IVPMDetailsRequestContext and
 * returns a VpmCustomizationResponse rather than the Response wrapper used by the other tasks.
 * ExecuteTaskAsync sends a start message, awaits the public GetVPMDetailsByType, and reports
 * completion or failure. On any exception, both methods log it and return a new, default
 * VpmCustomizationResponse. That result never carries the exception back to the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class GetVPMDetailsFromSvmTask
    {
        public async Task<VpmCustomizationResponse> ExecuteTaskAsync(IPatchPublisherSettings settings, IVPMDetailsRequestContext requestContext, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching VPM Details from SVM started.");

                var response = await GetVPMDetailsByType(settings, requestContext);

                // A caught exception yields a non-null default response, so the failure text
                // appears only if the client itself returns null.
                reportMessage(response != null
                    ? "Fetching VPM Details from SVM completed."
                    : "Fetching VPM Details from SVM failed.");
                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // Exceptions from this method's own steps, such as a null reportMessage, are
                // logged and replaced by a default response.
                return new VpmCustomizationResponse();
            }
        }

        public async Task<VpmCustomizationResponse> GetVPMDetailsByType(IPatchPublisherSettings settings, IVPMDetailsRequestContext requestContext)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // The request context is passed to the client unchanged, and the client's result
                // is returned as is.
                var response = await svmClient.GetVPMDetailsFromSVM(requestContext);
                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // The caller cannot tell this default response from a real one by a null check;
                // the exception is only in the log.
                return new VpmCustomizationResponse();
            }
        }


    }
}
