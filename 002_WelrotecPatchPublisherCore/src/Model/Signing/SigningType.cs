/*
 * Signing modes. None is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    public enum SigningType
    {
        None,
        Standard,
        Custom
    }
}
