/*
 * Fetches patch information from SVM, choosing the endpoint by request type, and hands back the
 * typed Response that SvmClient returns. Unlike the grid and smart group tasks, every failure here
 * comes back as null rather than as a Response carrying an Error. Callers must null-check the
 * result before reading Data.
 */
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.SvmService;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Controller.Tasks.Svm
{
	public class GetPatchInfoFromSvmTask
	{
		public async Task<Response<T>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, IPatchInfoRequestContext requestContext, Action<string> reportMessage)
		{
			try
			{
				reportMessage("Fetching patch information from SVM started.");

				var result = await GetPatchInfoByType<T>(settings, requestContext, reportMessage);

				// Only a null response counts as failure; a JSON error also yields null.
				reportMessage(result != null ? "Fetching patch information from SVM completed." : "Fetching patch information from SVM failed.");

				return result;
			}
			catch (Exception)
			{
				// The wrapper drops the exception without logging it; GetPatchInfoByType has
				// already logged any exception it caught itself.
				return null;
			}
		}

		public async Task<Response<T>> GetPatchInfoByType<T>(IPatchPublisherSettings settings, IPatchInfoRequestContext requestContext, Action<string> reportMessage)
		{
			try
			{
				var svmClient = new SvmClient(settings, new System.Threading.CancellationToken());

				Response<T> result;

				// Installer parameter requests go to their own endpoint; all other types use
				// patch info.
				if (requestContext.PatchInfoRequestType == PatchInfoRequestType.InstallParamInfo)
				{
					result = await svmClient.GetSpsInstallerParamFromSvm<T>(requestContext);
				}
				else
				{
					result = await svmClient.GetPatchInfoFromSvm<T>(requestContext);
				}
				
				return result;
			}
			catch (JsonSerializationException ex)
			{
				// Both catch branches log and return null, so the caller cannot tell a
				// serialization failure from any other failure.
				Logging.Logging.Logger.LogException(ex);
				return null;
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return null;
			}
		}
	}
}
