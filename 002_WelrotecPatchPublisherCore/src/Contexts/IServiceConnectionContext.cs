/*
 * Exposes the service connection data a service operation acts on.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public interface IServiceConnectionContext
    {
        ServiceConnectionData ServiceConnectionData { get; }
    }
}
