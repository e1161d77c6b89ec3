using Welrotec.PatchPublisher.Core.Model.Signing;

namespace Welrotec.PatchPublisher.Core.Settings
{
    /// <summary>
    /// Two separate signing inputs: a .p7b certificate file for pkg packages and an Authenticode
    /// configuration for Windows packages.
    /// </summary>
    public interface ISignSettings
    {
        /// <summary>
        /// Server Certificate .p7b file location for pkg type packages
        /// </summary>
        string ServerCertificateFile { get; set; }

        /// <summary>
        /// Configuration for Authenticode digital signing of Windows packages
        /// </summary>
        SigningConfiguration DigitalSignature { get; set; }
    }
}
