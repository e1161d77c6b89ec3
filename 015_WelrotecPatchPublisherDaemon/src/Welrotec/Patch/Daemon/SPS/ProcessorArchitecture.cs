/*
 * Two processor architectures with explicit values, 0 and 9.
 */
namespace Welrotec.Patch.Daemon.SPS
{
    internal enum ProcessorArchitecture
    {
        x86 = 0,
        amd64 = 9,
    }
}
