/*
 * Fetches vendor patch details for one vpm_id from the SVM server as a Response<T>, using a new
 * SvmClient per call and sending no progress messages. Any exception is logged and returned in
 * Error, with Data set to default(T).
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
    internal class GetVendorPatchDetailsFromSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, string vpm_id, Action<string> reportMessage)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                // The id is passed to the client unchanged, so an empty or unknown vpm_id is
                // handled by the client.
                var response = await svmClient.GetVendorPatchDetailsFromSvm<T>(vpm_id);
                return response;
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // For value types, default(T) is not null, so Error is the reliable failure
                // signal.
                return new Response<T>(default(T)) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
