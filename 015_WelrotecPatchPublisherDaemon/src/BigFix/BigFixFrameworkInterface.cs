/*
 * Publishes a cached file to a BigFix connection. It finds that connection's entry in the
 * settings, wraps it in a DistributionSystemContext with BigFix action data, and passes both to
 * the shared distribution service. The distribution service and the settings are taken from the
 * service provider once, in the constructor, and reused for every call. The response becomes a
 * TaskResult marked Complete with the response data, or Failed with only the error's exception and
 * no message.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.BigFix;
using System;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.BigFix
{
    public class BigFixFrameworkInterface : IBigFixFrameworkInterface
    {
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings settingService;

        /// <summary>
        /// Responsible for interacting with BigFix, the framework will delegate all work related for BigFix to this class.
        /// </summary>
        /// <param name="serviceProvider"></param>
        public BigFixFrameworkInterface(IServiceProvider serviceProvider)
        {
            distributionService = serviceProvider.GetService<IDistributionService>();
            settingService = serviceProvider.GetService<IPatchPublisherSettings>();
        }

        public async Task<TaskResult> PublishPackageAsync(IFileCacheEntry file, string data, string connectionName)
        {
            if (string.IsNullOrEmpty(connectionName))
            {
                throw new ArgumentNullException(nameof(connectionName));
            }

            // Takes the first settings entry with this connection name and casts it to
            // BigFixDistributionSystem. A name that matches no entry gives null, and an entry of
            // another system type makes the cast throw InvalidCastException.
            var distributionSystem = settingService.GetTargetSystemByConnectionName<BigFixDistributionSystem>(connectionName);
            

            var response = await distributionService.PublishPackage(new DistributionSystemContext(distributionSystem),
                new BigFixActionData(file, data, default, default, ProgressReport),
                settingService, DaemonLogger.Log);

            if (response.IsSuccess)
            {
                return TaskResult.FromData(response.Data, DaemonTaskStatus.Complete);
            }
            return TaskResult.FromData(response.Error.Exception, DaemonTaskStatus.Failed);
        }


        private void ProgressReport(string obj)
        {
            
        }


    }
}
