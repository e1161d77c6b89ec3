/*
 * Publishes a cached file to a Configuration Manager connection. The connection's entry is found
 * in the settings, wrapped in a DistributionSystemContext with ConfigMgr action data, and passed
 * with the settings and DaemonLogger.Log to the shared distribution service. The distribution
 * service and the settings are resolved from the service provider once, when the object is built.
 * The response becomes a Complete TaskResult carrying the response data, or a Failed one.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.SCCM;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.ConfigMgr;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.DistributionSystems.ConfgiMgr
{
    public class ConfigMgrFrameworkInterface : IConfigMgrFrameworkInterface
    {
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings settingService;

        /// <summary>
        /// Responsible for interacting with SCCM, the framework will delegate all work related for SCCM to this class.
        /// </summary>
        public ConfigMgrFrameworkInterface(IServiceProvider serviceProvider)
        {
            distributionService = serviceProvider.GetService<IDistributionService>();
            settingService = serviceProvider.GetService<IPatchPublisherSettings>();
        }

        /// <summary>
        /// Publish update to ConfigMgr if configMgr is enabled.
        /// </summary>
        public async Task<TaskResult> PublishPackageAsync(IFileCacheEntry file, string data, string connectionName)
        {
            // An empty name is rejected the same way as null, with ArgumentNullException, before
            // any settings lookup happens.
            if(string.IsNullOrEmpty(connectionName))
            {
                throw new ArgumentNullException(nameof(connectionName));
            }

            // The first entry whose connection name matches is cast to
            // ConfigManagerDistributionSystem. No match gives null, and a match of another system
            // type throws InvalidCastException.
            var distributionSystem = settingService.GetTargetSystemByConnectionName<ConfigManagerDistributionSystem>(connectionName);

            var response = await distributionService.PublishPackage(new DistributionSystemContext(distributionSystem),
                new ConfigMgrActionData(file, data, default, default, ProgressReport),
                settingService, DaemonLogger.Log);

            // Only IsSuccess decides the outcome. The failure path reads response.Error, so a
            // failed response is expected to carry an Error.
            if (response.IsSuccess)
            {
                return TaskResult.FromData(response.Data, DaemonTaskStatus.Complete);
            }
            // On failure the exception is kept with the error message, as on the approve path for Intune.
            return TaskResult.FromData(response.Error.Exception, DaemonTaskStatus.Failed, response.Error.Message);
        }

        private List<IPackageData> LoadPackagePublishData(SvmPackagePublishData packageData)
        {
            return null;
        }

        private void ProgressReport(string obj)
        {
            
        }
    }
}
