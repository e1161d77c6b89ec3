/*
 * Three comparison kinds without explicit values, so they number 0, 1 and 2.
 */
using Newtonsoft.Json;

namespace Welrotec.Patch.Daemon.SPS
{
    internal enum Comparison
    {
        LessThan,
        GreaterThan,
        GreaterThanOrEqualTo
    }
}
