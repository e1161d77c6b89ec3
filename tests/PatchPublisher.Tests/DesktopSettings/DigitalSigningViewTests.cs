using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PatchPublisher.Tests.Desktop;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Views;
using Welrotec.PatchPublisher.Views.DigitalSignature;
using Xunit;

namespace PatchPublisher.Tests.DesktopSettings
{
    /// <summary>The Digital Signing view: a PFX file (made with openssl) chosen in the wizard and saved through DigitalSignatureSettings.</summary>
    [Collection("SettingsFile")]
    public class DigitalSigningViewTests : SettingsViewHarness
    {
        private static readonly string ConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PatchPublisher", "DigitalSignature.json");

        [DisplayFact]
        public void PfxSigningIsValidatedAndSaved()
        {
            var dir = Path.Combine(Path.GetTempPath(), "desktop-signing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var pfx = Path.Combine(dir, "signer.pfx");
            Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN=Desktop-Signing-Test -keyout \"{dir}/key.pem\" -out \"{dir}/cert.pem\"");
            // PBE-SHA1-3DES and a SHA-1 MAC: what Mono's PKCS#12 reader takes.
            Run("openssl", $"pkcs12 -export -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -passout pass:S1gn! -inkey \"{dir}/key.pem\" -in \"{dir}/cert.pem\" -out \"{pfx}\"");
            var before = File.Exists(ConfigPath) ? File.ReadAllText(ConfigPath) : null;
            try
            {
                var wizard = Field<DigitalSignatureWizard>(Open<DigitalSigningControl>(), "digitalSignatureWizard");
                Field<RadioButton>(wizard, "radioStandard").Checked = true;
                Field<RadioButton>(wizard, "radioPfxFile").Checked = true;
                var panel = Field<PfxCertificatePanel>(wizard, "_pfxPanel");
                Assert.True(panel.Visible);

                // A wrong password is refused before anything is saved.
                panel.PfxFilePath = pfx;
                panel.PfxPassword = "wrong";
                panel.TimeStampUrl = "http://127.0.0.1:1/timestamp";
                Click(wizard, "btnSave_Click");
                Assert.Equal(new[] { "Validation Error" }, Shown);

                panel.PfxPassword = "S1gn!";
                Click(wizard, "btnSave_Click");
                Assert.Equal("Success", Shown[1]);
                var saved = DigitalSignatureSettings.LoadConfiguration(ConfigPath);
                Assert.Equal((SigningType.Standard, CertificateType.PfxFile, pfx), (saved.SigningType, saved.CertificateType, saved.PfxFilePath));
            }
            finally
            {
                if (before == null) File.Delete(ConfigPath); else File.WriteAllText(ConfigPath, before);
                Directory.Delete(dir, true);
            }
        }

        private static void Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true }))
            {
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
