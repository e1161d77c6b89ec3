/*
 * Copies one server update's fields into the serializable UpdateData model. It also keeps the live
 * update, excluded from JSON, so that per-group summaries can be fetched later on demand.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UpdateServices.Administration;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Daemon.Extensions;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    class _UpdateData : UpdateData
    {
        [JsonIgnore]
        private readonly IUpdate _update;

        public _UpdateData(IUpdate update)
            : base()
        {
            _update = update;
            Id = update.Id.UpdateId;
            Revision = update.Id.RevisionNumber;
            Title = update.Title;
            Description = update.Description;
            IsApproved = update.IsApproved;
            IsDeclined = update.IsDeclined;
            IsLatestRevision = update.IsLatestRevision;
            IsSuperseded = update.IsSuperseded;
            // Expired is derived from the publication state rather than read from a flag.
            IsExpired = update.PublicationState == PublicationState.Expired;
            KnowledgebaseArticles = update.KnowledgebaseArticles;
            MsrcSeverity = update.MsrcSeverity;
            SecurityBulletins = update.SecurityBulletins;
            State = update.State;
        }

        /// <summary>
        /// Lazy: each enumeration asks the server again for the update's per-group summaries.
        /// </summary>
        public IEnumerable<UpdateSummary> GetSummaryByGroup()
            => from summary in _update.GetSummaryPerComputerTargetGroup().AsEnum()
               select new _UpdateSummary(summary);
    }
}
