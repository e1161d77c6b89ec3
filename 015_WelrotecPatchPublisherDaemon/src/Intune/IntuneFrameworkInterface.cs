using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.Intune
{
    /// <summary>
    /// Responsible for interacting with Intune, the framework will delegate all work related for Intune to this class.
    /// </summary>
    public class IntuneFrameworkInterface : IIntuneFrameworkInterface
    {
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings settingService;
        /// <summary>
        /// Both services are resolved once here; if the provider has no registration, the field
        /// stays null and the first publish or approve call fails.
        /// </summary>
        public IntuneFrameworkInterface(IServiceProvider serviceProvider)
        {
            distributionService = serviceProvider.GetService<IDistributionService>();
            settingService = serviceProvider.GetService<IPatchPublisherSettings>();
        }

        /// <summary>
        /// Publish package to Intune.
        /// </summary>
        /// <param name="file">The file to publish.</param>
        /// <param name="data">The data required for making Intune publish update call, it contains evulated value for files.</param>
        /// <param name="connectionName">The name of Intune distribution connection.</param>
        /// <returns>Task result of Intune publish package operation.</returns>
        public async Task<TaskResult> PublishPackageAsync(IFileCacheEntry file, string data, string connectionName)
        {
            // An empty name is rejected the same way as null, before any lookup, because a blank
            // name cannot select a connection.
            if (string.IsNullOrEmpty(connectionName))
            {
                throw new ArgumentNullException(nameof(connectionName));
            }

            // Yields null when no connection has this name, and throws InvalidCastException when
            // the named connection is not an Intune system.
            var distributionSystem = settingService.GetTargetSystemByConnectionName<IntuneDistributionSystem>(connectionName);

            // The two default arguments and the empty progress callback mean no progress is
            // reported back from the publish call.
            var response = await distributionService.PublishPackage(new DistributionSystemContext(distributionSystem),
                new IntuneActionData(file, data, default, default, ProgressReport),
                settingService, DaemonLogger.Log);
            if (response.IsSuccess)
            {
                return TaskResult.FromData(response.Data, DaemonTaskStatus.Complete);
            }
            // On failure the error exception becomes the task result data, with the error message.
            return TaskResult.FromData(response.Error.Exception, DaemonTaskStatus.Failed, response.Error.Message);
        }

        /// <summary>
        /// Unlike publish, this method has no check on connectionName, so a null or unknown name
        /// goes straight to the lookup.
        /// </summary>
        public async Task<TaskResult> ApprovePackageAsync(Guid packageId, List<IntuneAssignmentsModel> data, string connectionName)
        {
            var distributionSytem = settingService.GetTargetSystemByConnectionName<IntuneDistributionSystem>(connectionName);
            var response = await distributionService.ApprovePackage(new DistributionSystemContext(distributionSytem), packageId, data, settingService, DaemonLogger.Log);
            if (response.IsSuccess)
            {
                return TaskResult.FromData(response.Data, DaemonTaskStatus.Complete);
            }
            return TaskResult.FromData(response.Error.Exception, DaemonTaskStatus.Failed, response.Error.Message);
        }

        private void ProgressReport(string obj)
        {
           
        }
    }
}
