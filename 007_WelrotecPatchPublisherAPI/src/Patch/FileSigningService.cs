/*
 * Signs a package's file by passing its id to a new FileSigningAction built with the global logger
 * and the caller's progress reporter, and returns that action's response unchanged.
 */
using Welrotec.PatchPublisher.Controller.Actions.Signing;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.API.Patch
{
	public interface IFileSigningService
	{
		Task<Response<string>> SignFile(Guid packageId, IProgress<ProgressData> progress);
	}

	public class FileSigningService : BaseService, IFileSigningService
	{
		public async Task<Response<string>> SignFile(Guid packageId, IProgress<ProgressData> progress)
		{
			// Because the await sits inside the using block, the PerformanceLogger stays open
			// until signing completes.
			using (new PerformanceLogger(GetFullMethodName(nameof(SignFile))))
			{
				return await new FileSigningAction(Logging.Logging.Logger, progress)
					.SignFile(packageId);
			}
		}
	}
}
