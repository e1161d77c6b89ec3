/*
 * Certificate store names, numbered 0 to 3 in declaration order.
 */
namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    public enum CertStoreName
    {
        My,
        Root,
        CA,
        TrustedPublisher
    }
}
