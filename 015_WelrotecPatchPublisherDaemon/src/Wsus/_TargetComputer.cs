/*
 * Snapshots one server computer record into the serializable TargetComputer model: fields are
 * copied once in the constructor, and the live record is kept in a field marked to be left out of
 * JSON.
 */
using Welrotec.PatchPublisher.Daemon.Serialization;
using Newtonsoft.Json;
using Microsoft.UpdateServices.Administration;

namespace Welrotec.PatchPublisher.Daemon.Wsus
{
    class _TargetComputer : TargetComputer
    {
        [JsonIgnore]
        private readonly IComputerTarget _computer;

        public _TargetComputer(IComputerTarget computer)
        {
            _computer = computer;
            FullName = computer.FullDomainName;
            Id = computer.Id;
            // Null if the server reports no IP address for the computer.
            IPAddress = computer.IPAddress?.ToString();
            LastReportedInventoryTime = computer.LastReportedInventoryTime;
            LastReportedStatusTime = computer.LastReportedStatusTime;
            LastSyncResult = computer.LastSyncResult;
            LastSyncTime = computer.LastSyncTime;
            // The ids of the groups the computer belongs to, as the server reports them.
            TargetGroupIds = computer.ComputerTargetGroupIds;
        }
    }
}
