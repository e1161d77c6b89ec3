/*
 * Contract for publishing a cached package file to a named connection. Unlike the other publish
 * interfaces, it also takes an IPatchPublisherSettings argument.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Responses;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Utilities;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.DistributionSystems.Tanium
{
    internal interface ITaniumFrameworkInterface
    {
        Task<Model.TaskResult> PublishPackageAsync(IPatchPublisherSettings setting, IFileCacheEntry file, string data, string connectionName);
    }
}
