/*
 * Lets the user pick a PFX or P12 certificate file and enter its password and a time stamp server,
 * and shows the certificate's subject once the file can be read with that password.
 * LoadConfiguration and SaveConfiguration move these three values between the fields and a
 * SigningConfiguration. Validate checks them in a fixed order and returns the first problem it
 * finds. The subject label is refreshed whenever the path is set, whether by the browse button or
 * by code, and whenever the password field loses focus. Reading the certificate goes through the
 * injected certificate service.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Signing;
using Welrotec.PatchPublisher.Core.Services.Signing;

namespace Welrotec.PatchPublisher.Views.DigitalSignature
{
    /// <summary>Signing with a certificate from a PFX file: the file, its password and the time stamp server.</summary>
    public class PfxCertificatePanel : XtraUserControl
    {
        private readonly ICertificateService certificateService;
        private readonly ButtonEdit txtPfxFile;
        private readonly TextEdit txtPassword;
        private readonly TextEdit txtTimestampUrl;
        private readonly LabelControl lblSubject;

        public PfxCertificatePanel(ICertificateService certificateService)
        {
            this.certificateService = certificateService;
            Name = "PfxCertificatePanel";
            Controls.Add(new LabelControl { Text = "PFX file:", Location = new Point(10, 14), AutoSize = true });
            txtPfxFile = new ButtonEdit { Name = "txtPfxFile", Location = new Point(150, 10), Size = new Size(420, 24) };
            txtPfxFile.ButtonClick += (s, e) =>
            {
                // A cancelled dialog leaves the path as it was; a chosen file is assigned through
                // PfxFilePath so that the subject label is refreshed.
                using (var dialog = new OpenFileDialog { Filter = "PFX files (*.pfx;*.p12)|*.pfx;*.p12|All files (*.*)|*.*" })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        PfxFilePath = dialog.FileName;
            };
            Controls.Add(new LabelControl { Text = "Password:", Location = new Point(10, 48), AutoSize = true });
            txtPassword = new TextEdit { Name = "txtPassword", Location = new Point(150, 44), Size = new Size(420, 24) };
            txtPassword.Properties.UseSystemPasswordChar = true;
            // The password is often typed after the file is chosen, so the subject is read again
            // when the focus leaves this field.
            txtPassword.Leave += (s, e) => ShowSubject();
            Controls.Add(new LabelControl { Text = "Time stamp server:", Location = new Point(10, 82), AutoSize = true });
            txtTimestampUrl = new TextEdit { Name = "txtTimestampUrl", Location = new Point(150, 78), Size = new Size(420, 24) };
            lblSubject = new LabelControl { Name = "lblSubject", Location = new Point(150, 112), AutoSize = true };
            Controls.AddRange(new Control[] { txtPfxFile, txtPassword, txtTimestampUrl, lblSubject });
        }

        public string PfxFilePath
        {
            get => txtPfxFile.Text;
            set { txtPfxFile.Text = value; ShowSubject(); }
        }

        public string PfxPassword
        {
            get => txtPassword.Text;
            set => txtPassword.Text = value;
        }

        public string TimeStampUrl
        {
            get => txtTimestampUrl.Text;
            set => txtTimestampUrl.Text = value;
        }

        /// <summary>A null configuration leaves the fields as they are.</summary>
        public void LoadConfiguration(SigningConfiguration config)
        {
            if (config == null)
                return;
            // The password must be set before the path, because setting the path reads the
            // certificate with whatever password is already in the field; in the reverse order,
            // the previous password would be used.
            PfxPassword = config.PfxPassword ?? string.Empty;
            PfxFilePath = config.PfxFilePath ?? string.Empty;
            // Only a null address gets the default time stamp server; an empty string stays empty,
            // and Validate then rejects it.
            TimeStampUrl = config.TimeStampUrl ?? "http://timestamp.digicert.com";
        }

        public void SaveConfiguration(SigningConfiguration config)
        {
            if (config == null)
                return;
            config.PfxFilePath = PfxFilePath;
            config.PfxPassword = PfxPassword;
            config.TimeStampUrl = TimeStampUrl;
        }

        /// <summary>The file must exist and open with the password; Message is null when all is well.</summary>
        public (bool Valid, string Message) Validate()
        {
            // The file checks come first, so a missing time stamp server is reported only once the
            // file and its password are accepted.
            if (string.IsNullOrWhiteSpace(PfxFilePath))
                return (false, "PFX file is required.");
            if (!File.Exists(PfxFilePath))
                return (false, "The PFX file does not exist.");
            // The service's own error text is shown when it gives one; otherwise a general message
            // is used.
            if (!certificateService.ValidatePfxFile(PfxFilePath, PfxPassword, out var error))
                return (false, error ?? "The PFX file or its password is not valid.");
            if (string.IsNullOrWhiteSpace(TimeStampUrl))
                return (false, "Time stamp server is required.");
            return (true, null);
        }

        private void ShowSubject()
        {
            // File.Exists is false for a null or empty path, so the label is cleared here without
            // calling the service.
            if (!File.Exists(PfxFilePath))
            {
                lblSubject.Text = string.Empty;
                return;
            }
            try
            {
                lblSubject.Text = "Certificate: " + certificateService.GetPfxCertificateSubject(PfxFilePath, PfxPassword);
            }
            catch
            {
                lblSubject.Text = string.Empty;
            }
        }
    }
}
