/*
 * Fetches patch grid data from SVM for a view request, reporting start and end through the
 * caller's callback. ExecuteTaskAsync wraps the private fetch. The fetch creates a fresh SvmClient
 * on each call and turns any exception into a logged Response whose Data is null and whose Error
 * carries the exception.
 */
using System;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
	public class GetPatchGridDataFromSvmTask
	{
		public async Task<Response<SvmPatchResult<T>>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, ISvmPatchViewRequestContext requestContext, Action<string> reportMessage)
		{
			try
			{
				reportMessage("Fetching Patch template list from SVM started.");

				var result = await GetPatchGridDataFromSvm<T>(settings, requestContext, reportMessage);

				// Success is judged only by Data being non-null, so an error Response from the
				// inner method reports failure here without throwing.
				reportMessage(result.Data != null ? "Fetching patch template list from SVM completed." : "Fetching patch template list from SVM failed.");

				return result;
			}
			catch (Exception exception)
			{
				return new Response<SvmPatchResult<T>>(null) { Error = new Core.Error { Exception = exception, Message = exception.Message } };
			}
		}
		private async Task<Response<SvmPatchResult<T>>> GetPatchGridDataFromSvm<T>(IPatchPublisherSettings settings, ISvmPatchViewRequestContext requestContext, Action<string> reportMessage)
		{
			try
			{
				// A new CancellationToken() can never be cancelled, so the request runs until the
				// client finishes or fails.
				var svmClient = new SvmClient(settings, new System.Threading.CancellationToken());
				return await svmClient.GetPatchGridDataFromSvm<T>(requestContext);
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<SvmPatchResult<T>>(null) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}
	}
}
