/*
 * Inputs for one Ws1 action: the cached file, a data string, a transaction id, a cancellation
 * token and a progress callback. The constructor sets them all; only File has a public setter, so
 * the cache entry can be replaced while the rest stay fixed.
 */
using System;
using System.Threading;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;
using Newtonsoft.Json.Linq;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Ws1
{
	public class Ws1ActionData : IActionData
	{
		public IFileCacheEntry File { get; set; }
		public string Data { get; }
		public Guid TransactionId { get; }
		public CancellationToken CancellationToken { get; }
		public Action<string> ProgressReport { get; }

		public Ws1ActionData(IFileCacheEntry file, string data, Guid transactionId, CancellationToken token, Action<string> progressReport)
		{
			File = file;
			Data = data;
			TransactionId = transactionId;
			CancellationToken = token;
			ProgressReport = progressReport;
		}
	}
}
