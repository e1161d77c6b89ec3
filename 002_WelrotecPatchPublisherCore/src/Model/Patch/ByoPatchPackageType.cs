/*
 * Pairs a package type's internal name with the text shown for it.
 */
namespace Welrotec.PatchPublisher.Core.Model.Patch
{
    public class ByoPatchPackageType
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}
