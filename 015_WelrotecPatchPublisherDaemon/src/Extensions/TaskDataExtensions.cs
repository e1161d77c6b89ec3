/*
 * Finds distribution system entries in the publisher settings by connection name or by type, for
 * the framework interfaces that resolve their target before publishing.
 */
using Welrotec.PatchPublisher.Core.Model.Svm;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Serialization;
using System;
using System.Linq;

namespace Welrotec.PatchPublisher.Daemon.Extensions
{
    public static class TaskDataExtensions
    {

        public static IDistributionSystem GetTargetSystemByConnectionName(this SvmPackagePublishData taskData, IPatchPublisherSettings settings)
        {
           return settings.DistributionSystems
                .FirstOrDefault(
                    x => x.ConnectionName.Equals(taskData.ConnectionName));
        }

        public static T GetTargetSystemByConnectionName<T>(this IPatchPublisherSettings settings, string connectionName)
        {
            // A null DistributionSystems list makes FirstOrDefault throw ArgumentNullException.
            // When no entry matches, the method returns default(T).
            var filteredSystem = settings.DistributionSystems
                .FirstOrDefault(x => x.ConnectionName.Equals(connectionName));
            return filteredSystem != null ? (T)filteredSystem : default;
        }

        public static T GetAllAvailableConnectionsByType<T>(this IPatchPublisherSettings settings, DistributionSystemType distributionType)
        {
            // Where is lazy, so T must be a type the filtered sequence can be cast to, such as an
            // IEnumerable of the entry type. The filter runs only when that sequence is
            // enumerated.
            var filteredSystem = settings.DistributionSystems.Where(x => x.DistributionType == distributionType);
            return (T)filteredSystem;
        }
    }
}
