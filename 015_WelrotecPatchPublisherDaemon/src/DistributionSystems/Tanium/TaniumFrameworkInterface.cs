using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Cache;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model.Tanium;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Extensions;
using Welrotec.PatchPublisher.Daemon.Model;
using Welrotec.PatchPublisher.Daemon.Serialization;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Tanium;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.DistributionSystems.Tanium
{
    public class TaniumFrameworkInterface : ITaniumFrameworkInterface
    {
        private readonly IDistributionService distributionService;
        private readonly IPatchPublisherSettings settingService;
        public TaniumFrameworkInterface(IServiceProvider serviceProvider)
        {
            distributionService = serviceProvider.GetService<IDistributionService>();
            settingService = serviceProvider.GetService<IPatchPublisherSettings>();
        }

        /// <summary>
        /// Publish package to Tanuim.
        /// </summary>
        /// <param name="svmSetting">The settings passed to the publish call.</param>
        /// <param name="file">The file to publish.</param>
        /// <param name="data">The data required for making Tanium publish update call, it contains evulated value for files.</param>
        /// <param name="connectionName">The name of Tanium distribution connections.</param>
        /// <returns>Task result of Tanium publish package operation.</returns>
        public async Task<TaskResult> PublishPackageAsync(IPatchPublisherSettings svmSetting, IFileCacheEntry file, string data, string connectionName)
        {
            if (string.IsNullOrEmpty(connectionName))
            {
                throw new ArgumentNullException(nameof(connectionName));
            }

            // This lookup uses the injected settings, while the publish call below uses the
            // svmSetting argument, so the two can differ.
            var distributionSystem = settingService.GetTargetSystemByConnectionName<TaniumDistributionSystem>(connectionName);

            var response = await distributionService.PublishPackage(new DistributionSystemContext(distributionSystem),
                new TaniumActionData(file, data, default, default, ProgressReport),
                svmSetting, DaemonLogger.Log);



            // Success also requires a null Error, so a success flag that comes with an error is
            // treated as a failure.
            if (response.IsSuccess && response.Error == null)
            {
                return TaskResult.FromData(response.Data, DaemonTaskStatus.Complete);
            }
            else 
            {
                // This dereferences Error directly, so a failed response with a null Error throws
                // here before the message is read.
                return TaskResult.FromData(response.Error.Exception,
                    DaemonTaskStatus.Failed, string.IsNullOrEmpty(response.Error?.Message) ? string.Empty : RemoveSpecialCharacters(response.Error?.Message));
            }
        }

        //This function is created to remove unwanted characters from the message of a publish result.
        private string RemoveSpecialCharacters(string inputString)
        {
            // Keeps only word characters and whitespace. For example, "Upload failed: 404!"
            // becomes "Upload failed 404".
            if (!string.IsNullOrEmpty(inputString))
                return Regex.Replace(inputString, "[^\\w\\s]", "");
            return string.Empty;
        }

        private void ProgressReport(string obj)
        {
        }
    }
}
