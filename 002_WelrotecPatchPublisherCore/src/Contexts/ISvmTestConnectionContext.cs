/*
 * Pairs connection data with proxy settings for a connection test.
 */
namespace Welrotec.PatchPublisher.Core.Contexts
{
    public interface ISvmTestConnectionContext
    {
       ConnectionData ConnectionData { get; }
       ConnectionProxy ConnectionProxy { get; }
    }
}
