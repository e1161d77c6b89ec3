/*
 * Generic action data implementing IActionData, with every value fixed at construction. Unlike the
 * system-specific action classes, File has no setter, so the cached file cannot be swapped
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Plugin.Core.Utilities;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem
{
    public class  PublishActionData : IActionData
    {
        public IEnumerable<IPackageData> PackageData { get; private set; }
        public IFileCacheEntry File { get; }
        public string Data { get; }
        public Guid TransactionId { get; }
        public CancellationToken CancellationToken { get; }
        public Action<string> ProgressReport { get; }

        public PublishActionData(IFileCacheEntry file, string data, Guid transactionId, CancellationToken cancellationToken, Action<string> progressReport)
        {
            File = file;
            Data = data;
            TransactionId = transactionId;
            CancellationToken = cancellationToken;
            ProgressReport = progressReport;
        }
    }
}
