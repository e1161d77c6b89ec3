/*
 * Gives a handler the distribution system connection it works on.
 */
using Welrotec.PatchPublisher.Core.Model;

namespace Welrotec.PatchPublisher.Core.Contexts
{
    public interface IDistributionSystemContext
    {
        IDistributionSystem DistributionSystemData { get; }
    }
}
