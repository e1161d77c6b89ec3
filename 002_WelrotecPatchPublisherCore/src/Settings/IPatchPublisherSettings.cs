using Welrotec.PatchPublisher.Core.Model;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Core.Settings
{
    /// <summary>
    /// One settings object carries the SVM connection, logging and signing members, so code that
    /// only needs one of these can take the narrower interface.
    /// </summary>
    public interface IPatchPublisherSettings : ISvmSettings, ILogSettings, ISignSettings
    {
        string DaemonName { get; set; }
        string DaemonId { get; set; }
        List<IDistributionSystem> DistributionSystems { get; set; }
        /// <summary>
        /// A single DistributionSystemType, held apart from the DistributionSystems list.
        /// </summary>
        DistributionSystemType DistributionTo { get; set; }
        bool StopTasksOnFailure { get; set; }
        bool ExternalSigning { get; set; }

        /// <summary>
        /// One time data migration is Done
        /// </summary>
        bool IsDBOperationForIntuneDone { get; set; }

        /// <summary>
        /// One time data migration ran with success(0) or failure(1)
        /// </summary>
        int DBOperationForIntuneEncryptionDone { get; set; }

        List<IServiceConnection> ServiceConnections { get; set; }
    }
}
