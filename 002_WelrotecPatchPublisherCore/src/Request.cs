/*
 * Abstract base with no members, for request types to derive from.
 */
namespace Welrotec.PatchPublisher.Core
{
    public abstract class Request
    {
        protected Request()
        {
        }
    }
}
