/*
 * Sends a patch wizard request to SVM through a fresh SvmClient and reports progress as
 * ProgressData. The progress messages at 3 and 4 percent are sent only when the publish type is
 * not Update. SavePatchWizardToSvm has no handler of its own, so its exceptions reach
 * ExecuteTaskAsync. That method logs them and returns a Response with null Data and the error.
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
	public class SavePatchWizardToSvmTask
	{
		public async Task<Response<SvmResult>> ExecuteTaskAsync<T>(IPatchPublisherSettings settings, ISavePatchWizardRequestContext<T> requestContext, Action<ProgressData> reportMessage)
		{
			try
			{
                if (!requestContext.PublishType.Equals(Core.Model.SPS.PublishType.Update))
                {
					reportMessage(new ProgressData() { Message = "Invoking publish API", CompletedPercentage = 3 });
				}
				var result = await SavePatchWizardToSvm(settings, requestContext, reportMessage);
                if (!requestContext.PublishType.Equals(Core.Model.SPS.PublishType.Update))
                {
                    // A null result and a result whose IsSuccess is false both report that
                    // invoking the publish API failed.
                    reportMessage(new ProgressData() { Message = result != null && result.IsSuccess ? "The package is queued for publishing at the next check-in time" : "Invoking publish API failed", CompletedPercentage = 4 });
                }
				return result;
			}
			catch (Exception ex)
			{
				Logging.Logging.Logger.LogException(ex);
				return new Response<SvmResult>(null) { Error = new Core.Error { Exception = ex, Message = ex.Message } };
			}
		}
		public async Task<Response<SvmResult>> SavePatchWizardToSvm<T>(IPatchPublisherSettings settings, ISavePatchWizardRequestContext<T> requestContext, Action<ProgressData> reportMessage)
		{            
			var svmClient = new SvmClient(settings, new CancellationToken());
			return await svmClient.SavePatchWizardToSvm(requestContext);
		}
	}
}
