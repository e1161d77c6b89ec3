/*
 * Contract for publishing a cached package file, with settings and string data, to a named
 * connection.
 */
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Core.Utilities;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System.Threading.Tasks;
using System.Web;
using WorkspaceOneConverter;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace Welrotec.PatchPublisher.Daemon.WorkspaceOne
{
    internal interface IWs1FrameworkInterface
    {
        Task<TaskResult> PublishPackageAsync(IPatchPublisherSettings setting, IFileCacheEntry file, string data, string connectionName);
    }
}
