/*
 * Publishes a cached package file to a WorkspaceOne target and maps the outcome into a TaskResult.
 * It looks up the target for the named connection and hands the publish to the distribution
 * service. Both services are resolved once in the constructor and kept for the instance's
 * lifetime.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Ws1;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Ws1;
using System;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Cache;

namespace Welrotec.PatchPublisher.Daemon.WorkspaceOne
{
    /// <summary>
    /// Ws1FrameworkInterface Class
    /// </summary>
    public class Ws1FrameworkInterface : IWs1FrameworkInterface
    {
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings settingService;
        public Ws1FrameworkInterface(IServiceProvider serviceProvider)
        {
            this.distributionService = serviceProvider.GetService<IDistributionService>();
            this.settingService = serviceProvider.GetService<IPatchPublisherSettings>();
        }

        /// <summary>
        /// Publishes a package to the WorkspaceOne distribution system.
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        /// <param name="svmSetting"></param>
        /// <param name="file"></param>
        /// <param name="data"></param>
        /// <param name="connectionName"></param>
        /// <returns></returns>
        public async Task<TaskResult> PublishPackageAsync(IPatchPublisherSettings svmSetting, IFileCacheEntry file, string data, string connectionName)
        {
            // Only a null or empty name is rejected here; an unknown name is left to
            // GetTargetSystemByConnectionName.
            if (string.IsNullOrEmpty(connectionName))
            {
                throw new ArgumentNullException(nameof(connectionName));
            }

            var target = settingService.GetTargetSystemByConnectionName<WorkspaceOneDistributionSystem>(connectionName);

            var request = new DistributionSystemContext(target);
            // An empty GUID and CancellationToken.None are passed as fixed values, so a publish
            // started here cannot be cancelled. Progress messages go to a method that ignores
            // them.
            var actionData = new Ws1ActionData(file, data, Guid.Empty, System.Threading.CancellationToken.None, ProgressReport);
            // svmSetting is passed to the plugin as given, while the target itself comes from the
            // settings resolved in the constructor.
            var result = await distributionService.PublishPackage(request, actionData, svmSetting, DaemonLogger.Log);

            if (result.IsSuccess)
            {
                return TaskResult.FromData(result.Data, DaemonTaskStatus.Complete);
            }

            // A failure is returned, not thrown, as a Failed result carrying the error's exception
            // as its data.
            return TaskResult.FromData(result.Error.Exception, DaemonTaskStatus.Failed);
        }

        private void ProgressReport(string obj)
        {
            // ws1 plugin can give progress updates on the progressReporter.  Unused for now.
        }

    }
}
