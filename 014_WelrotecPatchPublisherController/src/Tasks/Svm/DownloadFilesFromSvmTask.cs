/*
 * Downloads files from the SVM server as described by an ISvmFileDownloadContext and returns them
 * as a Response carrying an IFileCacheEntry. ExecuteTaskAsync brackets the private DownloadFiles
 * helper with start and completion messages. It picks the completion text by whether the returned
 * Data is non-null. Both methods turn exceptions into a Response with null Data and the exception
 * in Error. Only the helper logs the exception before doing so.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
    public class DownloadFilesFromSvmTask
    {
        public async Task<Response<IFileCacheEntry>> ExecuteTaskAsync(ISvmFileDownloadContext fileDownloadContext, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Fetching patch list from SVM started.");

                // The helper returns null Data both when the client yields no entry and when it
                // caught an exception, so the check below treats both as failure.
                var response = await DownloadFiles(fileDownloadContext,settings, reportMessage);

                reportMessage(response.Data != null
                    ? "Fetching patch list from SVM completed."
                    : "Fetching patch list from SVM failed.");

                return response;
            }
            catch (Exception exception)
            {
                // This catch handles exceptions from this method's own steps, such as a null or
                // throwing reportMessage, or reading Data on a null Response. These are not
                // logged.
                return new Response<IFileCacheEntry>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }        

        private async Task<Response<IFileCacheEntry>> DownloadFiles(ISvmFileDownloadContext fileDownloadContext, IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                // A fresh client is built per download with CancellationToken.None, so nothing
                // here can cancel a long transfer.
                var svmClient = new SvmClient(settings, CancellationToken.None);
                return await svmClient.DownloadFiles(fileDownloadContext);
            }
            catch (Exception exception)
            {
                Logging.Logging.Logger.LogException(exception);
                // Null Data here is what makes ExecuteTaskAsync report that the fetch failed.
                return new Response<IFileCacheEntry>(null) { Error = new Error() { Exception = exception, Message = exception.Message } };
            }
        }
    }
}
