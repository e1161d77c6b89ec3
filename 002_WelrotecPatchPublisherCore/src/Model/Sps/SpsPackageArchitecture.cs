/*
 * SPS package architectures. only32 is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum SpsPackageArchitecture : int
    {
        only32 = 0,
        only64 = 1,
        both32and64 = 2,
    }
}
