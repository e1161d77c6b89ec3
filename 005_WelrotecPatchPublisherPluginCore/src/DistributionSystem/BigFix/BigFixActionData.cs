/*
 * Inputs for one BigFix action, matching IActionData: a cached file, a data string, a transaction
 * id, a cancellation token and a progress callback. The constructor sets them all, and only File
 * can be replaced afterwards.
 */
using System;
using System.Threading;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix
{
    public class BigFixActionData : IActionData
    {
        public IFileCacheEntry File { get; set; }
        public string Data { get; }
        public Guid TransactionId { get; }
        public CancellationToken CancellationToken { get; }
        public Action<string> ProgressReport { get; }

        public BigFixActionData(IFileCacheEntry file, string data, Guid transactionId, CancellationToken token, Action<string> progressReport)
        {
            File = file;
            Data = data;
            TransactionId = transactionId;
            CancellationToken = token;
            ProgressReport = progressReport;
        }
    }
}
