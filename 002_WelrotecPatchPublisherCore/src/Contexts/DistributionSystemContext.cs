/*
 * Wraps one distribution system so it can be passed as an IDistributionSystemContext.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public class DistributionSystemContext : IDistributionSystemContext
    {
        public Model.IDistributionSystem DistributionSystemData { get; }

        /// <summary>
        /// The system is set only here and cannot be replaced later.
        /// </summary>
        public DistributionSystemContext(Model.IDistributionSystem distributionSystemData)
        {
            DistributionSystemData = distributionSystemData;
        }
    }
}
