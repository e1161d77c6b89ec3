/*
 * What gets published. Package is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.SPS
{
    public enum PublishType
    {
        Package,
        Template,
        Update
    }
}
