/*
 * Contract for publishing a cached package file, with string data, to a named connection,
 * returning a TaskResult.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Utilities;
using Welrotec.PatchPublisher.Daemon.Model;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.BigFix
{
    internal interface IBigFixFrameworkInterface
    {
        Task<TaskResult> PublishPackageAsync(IFileCacheEntry file, string data, string connectionName);
    }
}
