/*
 * A path paired with a checked flag that can be changed.
 */
namespace Welrotec.PatchPublisher.Core.Model
{
    public interface ICheckablePathItem
    {
        string Path { get; set; }
        bool Check { get; set; }
    }
}
