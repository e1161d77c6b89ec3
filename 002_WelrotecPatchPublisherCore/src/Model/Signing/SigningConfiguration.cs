/*
 * Plain mutable signing settings. Clone gives a separate object to edit, and Validate reports the
 * first required field that is empty for the chosen SigningType.
 */
using Newtonsoft.Json;

namespace Welrotec.PatchPublisher.Core.Model.Signing
{
    /// <summary>
    /// How packages are signed: with SignTool and a PFX file or a store certificate, or with a
    /// custom script. Saved by DigitalSignatureSettings.
    /// </summary>
    public class SigningConfiguration
    {
        /// <summary>
        /// None is the default, and Validate accepts it with every other field empty.
        /// </summary>
        public SigningType SigningType { get; set; } = SigningType.None;

        public bool AutoSignEnabled { get; set; }

        public CertificateType CertificateType { get; set; } = CertificateType.PfxFile;

        public string PfxFilePath { get; set; }

        public string PfxPassword { get; set; }

        public string CertificateSubject { get; set; }

        public CertStoreLocation StoreLocation { get; set; } = CertStoreLocation.CurrentUser;

        public CertStoreName StoreName { get; set; } = CertStoreName.My;

        public string TimeStampUrl { get; set; }

        public string CustomSigningPath { get; set; }

        public string CustomSigningArguments { get; set; }

        public SigningConfiguration Clone()
        {
            // Shallow copy: assigning a property on the copy leaves the original object unchanged.
            return (SigningConfiguration)MemberwiseClone();
        }

        /// <summary>
        /// Checks that the fields the chosen signing type needs are filled in.
        /// </summary>
        public (bool isValid, string error) Validate()
        {
            // Cases are tried in order and the first match returns. A Custom setup missing both
            // path and arguments therefore reports only the path error. Whitespace-only text
            // counts as missing.
            switch (SigningType)
            {
                case SigningType.Standard when CertificateType == CertificateType.PfxFile && string.IsNullOrWhiteSpace(PfxFilePath):
                    return (false, "PFX file path is required.");
                case SigningType.Standard when CertificateType == CertificateType.CertificateStore && string.IsNullOrWhiteSpace(CertificateSubject):
                    return (false, "Certificate subject is required.");
                case SigningType.Custom when string.IsNullOrWhiteSpace(CustomSigningPath):
                    return (false, "Custom signing script path is required.");
                case SigningType.Custom when string.IsNullOrWhiteSpace(CustomSigningArguments):
                    return (false, "Custom signing arguments are required.");
                // Also reached by None, by Standard with the needed path or subject filled, and by
                // Standard with any other CertificateType. The error is null when valid.
                default:
                    return (true, null);
            }
        }
    }
}
