/*
 * Read-only contract shared by every action data class here: cached file, payload string,
 * transaction id, cancellation and progress reporting.
 */
using System;
using System.Threading;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
	public interface IActionData
	{
		IFileCacheEntry File { get; }
		string Data { get; }
		Guid TransactionId { get; }
		CancellationToken CancellationToken { get; }
		Action<string> ProgressReport { get; }
	}
}
