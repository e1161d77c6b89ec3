/*
 * Carries a distribution system to test. It also says whether the connection is new and, if not,
 * its previous name.
 */
using Welrotec.PatchPublisher.Core.Model;

namespace Welrotec.PatchPublisher.Core.Contexts
{
    public interface IDistributionSystemTestConnectionContext
    {
        bool IsNewConnection { get; }
        string OldConnectionName { get; }
        IDistributionSystem DistributionSystem { get; }
    }
}
