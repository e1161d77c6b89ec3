using System.Linq;
using DevExpress.Utils.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class PatchPublisherSettingsExtensions
    {
        /// <summary>
        ///     Gets the distribution system by.
        /// </summary>
        /// <typeparam name="T">IDistributionSystem type</typeparam>
        /// <param name="settings">The settings.</param>
        /// <param name="connectionName">Name of the distribution.</param>
        /// <returns></returns>
        public static T GetDistributionSystem<T>(this IPatchPublisherSettings settings, string connectionName)
        {
            // Matches the first entry by ordinal, case-sensitive name. When there is no match, the
            // result is null for a reference T and an exception for a value T. DistributionSystems
            // must not be null here; IsAnyDistributionSystem checks that.
            return (T)(object)settings.DistributionSystems.FirstOrDefault(x => x.ConnectionName.Equals(connectionName));
        }

        /// <summary>
        ///     Gets the service connection.
        /// </summary>
        /// <typeparam name="T">IServiceConnection type</typeparam>
        /// <param name="settings">The settings.</param>
        /// <param name="connectionName">Name of the distribution.</param>
        /// <returns></returns>
        public static T GetServiceConnection<T>(this IPatchPublisherSettings settings, string connectionName)
        {
            // Same rules as GetDistributionSystem, applied to ServiceConnections.
            return (T)(object)settings.ServiceConnections.FirstOrDefault(x => x.ConnectionName.Equals(connectionName));
        }

        /// <summary>
        ///     Removes the distribution system by distribution information.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="connectionName">Name of the connection.</param>
        public static void RemoveDistributionSystemByName(this IPatchPublisherSettings settings, string connectionName)
        {
            // The name match is ordinal and case-sensitive, as in the lookups above.
            settings.DistributionSystems.Remove(x => x.ConnectionName.Equals(connectionName));
        }

        /// <summary>
        ///     Removes the service connection by distribution information.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="connectionName">Name of the connection.</param>
        public static void RemoveServiceConnectionByName(this IPatchPublisherSettings settings, string connectionName)
        {
            settings.ServiceConnections.Remove(x => x.ConnectionName.Equals(connectionName));
        }

        /// <summary>
        ///     Determines whether any distribution system.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>return true if any distribution system, otherwise false.</returns>
        public static bool IsAnyDistributionSystem(this IPatchPublisherSettings settings)
        {
            return settings.DistributionSystems != null && settings.DistributionSystems.Any();
        }

        /// <summary>
        ///     Determines whether [is any service connection].
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>return true if any service connection, otherwise false.</returns>
        public static bool IsAnyServiceConnection(this IPatchPublisherSettings settings)
        {
            return settings.ServiceConnections != null && settings.ServiceConnections.Any();
        }

        /// <summary>
        ///     Adds the new distribution system.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="system">The system.</param>
        public static void AddNewDistributionSystem(this IPatchPublisherSettings settings, IDistributionSystem system)
        {
            // The list is created on first add so new settings can take entries. Names are not
            // checked for duplicates, and lookups by name return the first.
            if (settings.DistributionSystems == null)
                settings.DistributionSystems = new System.Collections.Generic.List<IDistributionSystem>();

            settings.DistributionSystems.Add(system);
        }

        /// <summary>
        ///     Adds the new service connection.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <param name="service">The service.</param>
        public static void AddNewServiceConnection(this IPatchPublisherSettings settings, IServiceConnection service)
        {
            // Created lazily like DistributionSystems; duplicate connection names are not
            // rejected.
            if (settings.ServiceConnections == null)
                settings.ServiceConnections = new System.Collections.Generic.List<IServiceConnection>();

            settings.ServiceConnections.Add(service);
        }

        public static T GetFirsDistributionSystemByType<T>(this IPatchPublisherSettings settings, DistributionSystemType distributionSystemType)
        {
            // Returns the first system of this type in list order, or default when there is none.
            return (T)(object)settings.DistributionSystems.FirstOrDefault(x => x.DistributionType.Equals(distributionSystemType));
        }
    }
}
