/*
 * Adapts a WSUS IUpdateSummary into the serializable UpdateSummary by copying its target group ID
 * and per-state computer counts once, at construction. InstalledPendingRebootCount is stored as
 * PendingRebootCount.
 */
using Welrotec.PatchPublisher.Daemon.Serialization;
using Microsoft.UpdateServices.Administration;
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    internal class _UpdateSummary : UpdateSummary
    {
        /// <summary>
        /// The underlying IUpdateSummary provided by WSUS
        /// </summary>
        [JsonIgnore]
        private readonly IUpdateSummary _summary;

        /// <summary>
        /// Wraps an IUpdateSummary
        /// </summary>
        /// <param name="summary"></param>
        public _UpdateSummary(IUpdateSummary summary)
        {
            // The wrapped summary is kept but excluded from JSON. The values copied below are a
            // snapshot taken here and do not change with it later.
            _summary = summary;

            TargetGroupId = summary.ComputerTargetGroupId;
            InstalledCount = summary.InstalledCount;
            FailedCount = summary.FailedCount;
            DownloadedCount = summary.DownloadedCount;
            PendingRebootCount = summary.InstalledPendingRebootCount;
            NotApplicableCount = summary.NotApplicableCount;
            NotInstalledCount = summary.NotInstalledCount;
            UnknownCount = summary.UnknownCount;
        }

    }
}
