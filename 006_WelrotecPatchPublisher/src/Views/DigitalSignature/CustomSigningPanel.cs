/*
 * Edits the path and argument text of a custom signing program, copies them to and from a
 * SigningConfiguration, and previews the resulting command line. Saving flattens multi-line
 * arguments into one space-separated line, while the text box keeps what the user typed. The
 * preview button runs the same validation first and only shows a message box; no process is
 * started.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Signing;

namespace Welrotec.PatchPublisher.Views.DigitalSignature
{
    public partial class CustomSigningPanel : XtraUserControl
    {
        public CustomSigningPanel()
        {
            InitializeComponent();
        }

        public string ExecutablePath
        {
            get => this.txtExecutablePath.Text;
            set => this.txtExecutablePath.Text = value;
        }

        public string Arguments
        {
            get => this.txtArguments.Text;
            set => this.txtArguments.Text = value;
        }

        /// <summary>
        /// A null config leaves the fields untouched; null properties become empty strings so the
        /// editors never receive null.
        /// </summary>
        public void LoadConfiguration(SigningConfiguration config)
        {
            if (config == null)
            {
                return;
            }

            this.ExecutablePath = config.CustomSigningPath ?? string.Empty;
            this.Arguments = config.CustomSigningArguments ?? string.Empty;
        }

        public void SaveConfiguration(SigningConfiguration config)
        {
            if (config == null)
            {
                return;
            }

            config.CustomSigningPath = this.ExecutablePath;
            // The path is stored as typed, but arguments are flattened.
            config.CustomSigningArguments = NormalizeArguments(this.Arguments);
        }

        /// <summary>
        /// Blank or whitespace-only input is returned unchanged, not trimmed.
        /// </summary>
        private static string NormalizeArguments(string args)
        {
            if (string.IsNullOrWhiteSpace(args))
            {
                return args;
            }

            // Replace newlines with spaces and trim extra spaces
            string processed = args.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ").Trim();
            // One Replace pass is not enough for long runs. For example, "a\r\n  b" becomes "a
            // b" with three spaces, then "a  b", then "a b".
            while (processed.Contains("  "))
            {
                processed = processed.Replace("  ", " ");
            }
            return processed;
        }

        /// <summary>
        /// Checks run in order and return the first failure; the {FILE} test is case-sensitive and
        /// looks at the raw text, not the flattened one.
        /// </summary>
        public (bool IsValid, string Error) Validate()
        {
            if (string.IsNullOrWhiteSpace(this.ExecutablePath))
            {
                return (false, "Executable path is required.");
            }

            if (!File.Exists(this.ExecutablePath))
            {
                return (false, "Executable file not found.");
            }

            if (string.IsNullOrWhiteSpace(this.Arguments))
            {
                return (false, "Arguments are required.");
            }

            if (!this.Arguments.Contains("{FILE}"))
            {
                return (false, "Arguments must contain the {FILE} placeholder.");
            }

            return (true, null);
        }

        private void btnBrowseExecutable_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "Executable Files (*.exe;*.bat;*.cmd)|*.exe;*.bat;*.cmd|All Files (*.*)|*.*";
                openFileDialog.Title = "Select Custom Signing Executable";

                // Cancelling the dialog keeps the current path.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtExecutablePath.Text = openFileDialog.FileName;
                }
            }
        }

        private void btnTestExecution_Click(object sender, EventArgs e)
        {
            var validation = this.Validate();
            if (!validation.IsValid)
            {
                XtraMessageBox.Show(validation.Error, "Validation Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // This is a sample path used only for the displayed text.
            var testFile = "C:\\TestPackage.msix";
            // Every {FILE} occurrence is replaced with the quoted path, so a path containing
            // spaces would still read as one argument.
            string normalizedArgs = NormalizeArguments(this.Arguments).Replace("{FILE}", $"\"{testFile}\"");

            XtraMessageBox.Show(
                $"Executable: {this.ExecutablePath}\n\n" +
                $"Arguments:\n{normalizedArgs}\n\n" +
                $"Note: This is a preview. No actual signing will occur.",
                "Test Execution Preview",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information
            );
        }
    }
}
