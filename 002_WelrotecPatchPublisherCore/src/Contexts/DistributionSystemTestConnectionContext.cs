/*
 * Carries a distribution system to be test-connected, together with whether it is a new connection
 * and, for a renamed one, its previous name. All three are fixed at construction.
 */
using Welrotec.PatchPublisher.Core.Model;

namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class DistributionSystemTestConnectionContext : IDistributionSystemTestConnectionContext
    {
        public bool IsNewConnection { get; }
        public string OldConnectionName { get; }
        public IDistributionSystem DistributionSystem { get; }

        /// <summary>
        /// Omitting the optional arguments describes an existing connection with no old name:
        /// IsNewConnection is false and OldConnectionName is null.
        /// </summary>
        public DistributionSystemTestConnectionContext(IDistributionSystem distributionSystem, bool isNewConnection = false, string oldConnectionName = null)
        {
            DistributionSystem = distributionSystem;
            IsNewConnection = isNewConnection;
            OldConnectionName = oldConnectionName;
        }
    }
}
