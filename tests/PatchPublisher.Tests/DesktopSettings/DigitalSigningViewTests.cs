/*
 * Drives the digital signing settings view through its private controls. Each test opens the view,
 * reaches the wizard and its panels by field name, fills them in, clicks Save, and reads the
 * result back through DigitalSignatureSettings. All tests share one configuration file under
 * common application data. Each test snapshots that file first and restores it, or deletes it if
 * it was absent, in finally, and the SettingsFile collection keeps these tests from running
 * alongside others that touch it. MakePfx and Run create throwaway certificates with openssl, and
 * any nonzero exit code fails the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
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
        /// <summary>
        /// Every test in this class reads, overwrites and restores this one path. Its directory may
        /// not exist yet, which is why the unreadable-configuration test creates it before writing.
        /// </summary>
        private static readonly string ConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PatchPublisher", "DigitalSignature.json");

        [DisplayFact]
        public void PfxSigningIsValidatedAndSaved()
        {
            // A new GUID-named temp directory per run keeps key and certificate files apart from
            // earlier runs; finally deletes it recursively.
            var dir = Path.Combine(Path.GetTempPath(), "desktop-signing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var pfx = MakePfx(dir, "Desktop-Signing-Test");
            // A null snapshot means no file existed, so cleanup deletes whatever the test wrote
            // instead of writing an empty file back.
            var before = File.Exists(ConfigPath) ? File.ReadAllText(ConfigPath) : null;
            try
            {
                var wizard = Field<DigitalSignatureWizard>(Open<DigitalSigningControl>(), "digitalSignatureWizard");
                // Standard signing is chosen before the certificate source, and the Visible assert
                // confirms that choosing the PFX source showed its panel.
                Field<RadioButton>(wizard, "radioStandard").Checked = true;
                Field<RadioButton>(wizard, "radioPfxFile").Checked = true;
                var panel = Field<PfxCertificatePanel>(wizard, "_pfxPanel");
                Assert.True(panel.Visible);

                // A wrong password is refused before anything is saved.
                panel.PfxFilePath = pfx;
                panel.PfxPassword = "wrong";
                // The second save in this test still reports Success with this local address set,
                // so saving does not wait on a timestamp answer.
                panel.TimeStampUrl = "http://127.0.0.1:1/timestamp";
                Click(wizard, "btnSave_Click");
                // Shown collects the title of each message box in order, so a single entry proves
                // only the validation error appeared.
                Assert.Equal(new[] { "Validation Error" }, Shown);

                panel.PfxPassword = "S1gn!";
                Click(wizard, "btnSave_Click");
                // Index 1 is the box after the earlier validation error.
                Assert.Equal("Success", Shown[1]);
                var saved = DigitalSignatureSettings.LoadConfiguration(ConfigPath);
                // One tuple comparison checks the signing type, the certificate source and the
                // file path in a single assertion.
                Assert.Equal((SigningType.Standard, CertificateType.PfxFile, pfx), (saved.SigningType, saved.CertificateType, saved.PfxFilePath));
            }
            finally
            {
                // Puts the configuration file back exactly as it was before the test.
                if (before == null) File.Delete(ConfigPath); else File.WriteAllText(ConfigPath, before);
                Directory.Delete(dir, true);
            }
        }

        [DisplayFact]
        public void AnUnreadableConfigurationIsReplacedBySavingNoSigning()
        {
            var before = File.Exists(ConfigPath) ? File.ReadAllText(ConfigPath) : null;
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            // Deliberately malformed JSON makes loading fail when the view opens.
            File.WriteAllText(ConfigPath, "{ not json");
            try
            {
                var wizard = Field<DigitalSignatureWizard>(Open<DigitalSigningControl>(), "digitalSignatureWizard");
                Field<RadioButton>(wizard, "radioNone").Checked = true;
                Click(wizard, "btnSave_Click");

                // The order matters: the load error comes up when the view opens, and Success
                // follows only after None is saved over the bad file.
                Assert.Equal(new[] { "Error", "Success" }, Shown);
                // Loading again proves the malformed content was replaced by a readable
                // configuration.
                Assert.Equal(SigningType.None, DigitalSignatureSettings.LoadConfiguration(ConfigPath).SigningType);
            }
            finally
            {
                if (before == null) File.Delete(ConfigPath); else File.WriteAllText(ConfigPath, before);
            }
        }

        [DisplayFact]
        public void StoreCertificateIsChosenTestedAndSaved()
        {
            var dir = Path.Combine(Path.GetTempPath(), "desktop-signing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Two into Mono's store of the current user (~/.config/.mono/certs/My), with their private keys.
            foreach (var name in new[] { "Store-Signing-Test", "Store-Signing-Other" })
                Run("certmgr", $"-add -c -p S1gn! My \"{MakePfx(dir, name)}\"");
            // The snapshot is taken after the certificates are added, so the certificate work
            // cannot touch it.
            var before = File.Exists(ConfigPath) ? File.ReadAllText(ConfigPath) : null;
            try
            {
                var wizard = Field<DigitalSignatureWizard>(Open<DigitalSigningControl>(), "digitalSignatureWizard");
                Field<RadioButton>(wizard, "radioStandard").Checked = true;
                Field<RadioButton>(wizard, "radioCertStore").Checked = true;
                var panel = Field<CertStorePanel>(wizard, "_certStorePanel");
                Assert.True(panel.Visible);
                // Saving before any certificate is chosen gives the first entry, Validation Error.
                Click(wizard, "btnSave_Click");

                var listed = 0;
                // The browse dialog is answered by recording how many entries its list shows and
                // selecting the test certificate by exact subject. FindStringExact returns -1 if
                // the subject is absent, which leaves nothing selected before OK is pressed.
                Answer = form =>
                {
                    var list = form.Controls.OfType<ListBox>().FirstOrDefault();
                    if (list != null) (listed, list.SelectedIndex) = (list.Items.Count, list.FindStringExact("CN=Store-Signing-Test"));
                    form.DialogResult = DialogResult.OK;
                    return true;
                };
                Click(panel, "btnBrowseCertificates_Click");
                // A successful certificate test shows the first Success box.
                Click(panel, "btnTestCertificate_Click");
                Click(wizard, "btnSave_Click");
                // The boxes come in this order: the refused empty save, the selection dialog's own
                // title, the certificate test, and the final save.
                Assert.Equal(new[] { "Validation Error", "Select Certificate", "Success", "Success" }, Shown);
                // At least two, because both added certificates appear besides anything else
                // already in the user's store.
                Assert.True(listed >= 2);
                // Read back as the view does when it opens.
                var reloaded = Field<CertStorePanel>(new DigitalSignatureWizard(), "_certStorePanel");
                Assert.Equal((CertificateType.CertificateStore, "CN=Store-Signing-Test"), (DigitalSignatureSettings.LoadConfiguration(ConfigPath).CertificateType, reloaded.CertificateSubject));
            }
            finally
            {
                if (before == null) File.Delete(ConfigPath); else File.WriteAllText(ConfigPath, before);
                // FindBySubjectName matches part of the subject, so the shared prefix removes both
                // added certificates; false includes certificates that would not validate, as
                // self-signed ones would not.
                using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.RemoveRange(store.Certificates.Find(X509FindType.FindBySubjectName, "Store-Signing-", false));
                }
                Directory.Delete(dir, true);
            }
        }

        [DisplayFact]
        public void CustomScriptIsCheckedAndSaved()
        {
            // Only the path is generated here; the file does not exist yet, so the first
            // validation fails on the missing executable.
            var script = Path.Combine(Path.GetTempPath(), "sign-" + Guid.NewGuid().ToString("N") + ".sh");
            var before = File.Exists(ConfigPath) ? File.ReadAllText(ConfigPath) : null;
            try
            {
                var wizard = Field<DigitalSignatureWizard>(Open<DigitalSigningControl>(), "digitalSignatureWizard");
                Field<RadioButton>(wizard, "radioCustom").Checked = true;
                var panel = Field<CustomSigningPanel>(wizard, "_customPanel");
                Assert.True(panel.Visible);
                panel.ExecutablePath = script;
                // A newline and indentation in the arguments; the saved value asserted below shows
                // them collapsed to single spaces.
                panel.Arguments = "--in {FILE}\n   --quiet";
                Click(wizard, "btnSave_Click");
                // Validate returns its message without showing a box; the click just before it
                // added the Validation Error to Shown.
                Assert.Equal("Executable file not found.", panel.Validate().Error);

                // Creating the file clears the missing-executable error and leaves only the
                // argument checks.
                File.WriteAllText(script, "#!/bin/sh\n");
                // The placeholder check is case-sensitive, so a lowercase placeholder is refused.
                panel.Arguments = "--in {file}";
                Assert.Equal("Arguments must contain the {FILE} placeholder.", panel.Validate().Error);
                panel.Arguments = "--in {FILE}\n   --quiet";
                Click(wizard, "btnSave_Click");
                // Only two boxes appear, because the direct Validate calls show none.
                Assert.Equal(new[] { "Validation Error", "Success" }, Shown);
                var saved = DigitalSignatureSettings.LoadConfiguration(ConfigPath);
                Assert.Equal((SigningType.Custom, script, "--in {FILE} --quiet"), (saved.SigningType, saved.CustomSigningPath, saved.CustomSigningArguments));
                // A new wizard reads the file when it is built, so this proves the path survives a
                // reload.
                Assert.Equal(script, Field<CustomSigningPanel>(new DigitalSignatureWizard(), "_customPanel").ExecutablePath);
            }
            finally
            {
                if (before == null) File.Delete(ConfigPath); else File.WriteAllText(ConfigPath, before);
                // File.Delete does not throw when the script was never written.
                File.Delete(script);
            }
        }

        /// <summary>A code-signing certificate made with openssl, as a PFX with the password S1gn! (a key of full-length values: Mono's store drops the private key of others).</summary>
        internal static string MakePfx(string dir, string name)
        {
            // The PFX is named after the subject, so two calls in one directory give separate
            // files but share key.pem and cert.pem.
            var pfx = Path.Combine(dir, name + ".pfx");
            // Each pass overwrites the key and certificate, and the loop repeats until FullLength
            // accepts the key. -nodes leaves the key unencrypted, so the export below reads it
            // without a passphrase.
            do Run("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 30 -subj /CN={name} -addext extendedKeyUsage=codeSigning -keyout \"{dir}/key.pem\" -out \"{dir}/cert.pem\"");
            while (!Welrotec.PatchPublisher.Stubs.Hosts.TrustedCertificate.FullLength($"{dir}/key.pem"));
            // PBE-SHA1-3DES and a SHA-1 MAC: what Mono's PKCS#12 reader takes.
            Run("openssl", $"pkcs12 -export -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1 -passout pass:S1gn! -inkey \"{dir}/key.pem\" -in \"{dir}/cert.pem\" -out \"{pfx}\"");
            // The returned path is what the tests type into the panel and expect back in the saved
            // settings.
            return pfx;
        }

        /// <summary>
        /// Runs a tool without the shell and fails the calling test unless it exits with 0;
        /// standard output is not redirected.
        /// </summary>
        internal static void Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is drained before waiting, so a child that fills the pipe cannot
                // block while the test waits for it to exit.
                p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }
    }
}
