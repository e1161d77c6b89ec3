/*
 * Special handling flags. Note that 2 is unused; RebootRequired is 3.
 */
namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum SpecialHandler : int
    {
        None              = 0,
        SimplifyLanguages = 1,
        RebootRequired    = 3,
    }
}
