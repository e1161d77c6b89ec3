/*
 * Saves the tool's settings and upgrades the tool. Each method hands the work to a new
 * PatchPublisherAction built with the global logger and the caller's progress reporter, and
 * returns its response as is.
 */
using Welrotec.PatchPublisher.Controller;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.Core.Model.Patch.Vpm;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.API.Patch
{
	public interface IPatchPublisherToolService
	{
		Task<Response<bool>> SaveAsync(IPatchPublisherSettings config, IProgress<ProgressData> progress);

		Task<Response<bool>> UpgradeTool(IProgress<ProgressData> progress);

	}

	public class PatchPublisherToolService : BaseService, IPatchPublisherToolService
	{
		public async Task<Response<bool>> SaveAsync(IPatchPublisherSettings settings, IProgress<ProgressData> progress)
		{
			// Because the await sits inside the using block, the PerformanceLogger is disposed
			// only after Save finishes, including when it throws.
			using (new PerformanceLogger(GetFullMethodName(nameof(SaveAsync))))
			{
				return await new PatchPublisherAction(Logging.Logging.Logger, progress)
					.Save(settings);
			}
		}

		public async Task<Response<bool>> UpgradeTool(IProgress<ProgressData> progress)
		{
			using (new PerformanceLogger(GetFullMethodName(nameof(UpgradeTool))))
			{
				// Unlike SaveAsync, no settings are passed here, so the action works only from the
				// logger and progress reporter it was given.
				return await new PatchPublisherAction(Logging.Logging.Logger, progress)
					.UpgradeTool();
			}
		}
	}
}
