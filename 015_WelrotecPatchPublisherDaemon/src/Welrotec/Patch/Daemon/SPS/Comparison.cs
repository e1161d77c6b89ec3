using Newtonsoft.Json;
using static Welrotec.Patch.Daemon.SPS.spsPropertyPageHelper;

namespace Welrotec.Patch.Daemon.SPS
{
    /// <summary>
    /// Comparison operator used by the SPS command types.
    /// </summary>
    internal enum Comparison
    {
        LessThan,
        GreaterThan,
        GreaterThanOrEqualTo
    }
}
