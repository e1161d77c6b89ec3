/*
 * Options for a cache conflict. Exception is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    public enum CacheConflict
    {
        Exception = 0,
        Reuse = 1,
        Replace = 2,
        Allow = 3,
        Rename = 4
    }
}
