/*
 * Fetches host details for one device id from the SVM server as a Response<T>, using a new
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
    internal class GetHostDetailsFromSvmTask
    {
        public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, string nsiDeviceId, Action<string> reportMessage)
        {
            try
            {
                var svmClient = new SvmClient(settings, CancellationToken.None);
                return await svmClient.GetHostDetailsFromSvm<T>(nsiDeviceId);
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // default(T) is null for reference types but a zero value for value types, so
                // callers should check Error rather than Data to detect this failure.
                return new Response<T>(default(T)) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
