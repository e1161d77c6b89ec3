/*
 * Contract for publishing a cached package file, with string data, to a named connection.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Settings;
using System.Net.Mime;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.DistributionSystems.ConfgiMgr
{
    internal interface IConfigMgrFrameworkInterface
    {
        Task<Model.TaskResult> PublishPackageAsync(IFileCacheEntry file, string data, string connectionName);
    }
}
