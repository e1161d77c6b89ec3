/*
 * Where a certificate comes from. PfxFile is 0 and so the default.
 */
namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    public enum CertificateType
    {
        PfxFile,
        CertificateStore
    }
}
