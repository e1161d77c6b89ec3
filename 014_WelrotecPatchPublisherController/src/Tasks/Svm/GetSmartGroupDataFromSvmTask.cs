/*
 * Fetches the smart group list from SVM with no request context, reporting start and end through
 * the callback. The inner method creates its own SvmClient. Both layers turn an exception into a
 * Response holding default(T) and the error, and only the inner layer logs it.
 */
using System;
using System.Threading.Tasks;

using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.SvmService;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
	public class GetSmartGroupDataFromSvmTask
	{
		public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, Action<string> reportMessage)
		{
			try
			{
				reportMessage("Fetching Smart Groups list from SVM started.");

				var result = await GetSmartGroupDataFromSvm<T>(settings, reportMessage);

				// When T is a reference type, an error Response from the inner method carries null
				// Data and is reported as a failure here without throwing.
				reportMessage(result.Data != null ? "Fetching smart groups list from SVM completed." : "Fetching smart groups list from SVM failed.");

				return result;
			}
			catch (Exception exception)
			{
				return new Response<T>(default(T)) { Error = new Core.Error { Exception = exception, Message = exception.Message } };
			}
		}

		private async Task<Response<T>> GetSmartGroupDataFromSvm<T>(IPatchPublisherSettings settings, Action<string> reportMessage)
		{
			try
			{
				var svmClient = new SvmClient(settings, new System.Threading.CancellationToken());
				return await svmClient.GetSmartGroupsFromSvm<T>();
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<T>(default(T)) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}
	}
}
