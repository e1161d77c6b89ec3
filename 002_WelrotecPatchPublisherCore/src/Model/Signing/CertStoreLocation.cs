/*
 * Certificate store scope. CurrentUser is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    public enum CertStoreLocation
    {
        CurrentUser,
        LocalMachine
    }
}
