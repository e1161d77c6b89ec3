/*
 * Processor architectures with explicit values: x86 is 0 and amd64 is 9.
 */
namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum ProcessorArchitecture : int
    {
        x86 = 0,
        amd64 = 9,
    }
}
