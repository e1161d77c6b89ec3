using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>The About dialog: the program's name, version and copyright.</summary>
    public class AboutControl : XtraForm
    {
        public AboutControl()
        {
            var assembly = typeof(AboutControl).Assembly;
            Name = "AboutControl";
            Text = "About SVM Patch Publisher";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 170);

            var product = new LabelControl { Name = "labelControlProduct", Text = "SVM Patch Publisher", Location = new Point(20, 20), AutoSize = true };
            // The bold 12-point title uses the form's own font family, so it matches the dialog's
            // other text.
            product.Font = new Font(Font.FontFamily, 12f, FontStyle.Bold);
            var version = new LabelControl { Name = "labelControlVersion", Text = "Version " + Version, Location = new Point(20, 55), AutoSize = true };
            var copyright = new LabelControl
            {
                Name = "labelControlCopyright",
                Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? "Copyright (c) Welrotec Software",
                Location = new Point(20, 80),
                AutoSize = true
            };
            var ok = new SimpleButton { Name = "simpleButtonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(320, 125), Size = new Size(80, 28) };
            Controls.AddRange(new Control[] { product, version, copyright, ok });
            // The same OK button is both the accept and the cancel button, so Enter and Esc both
            // close the dialog with DialogResult.OK.
            AcceptButton = ok;
            CancelButton = ok;
        }

        /// <summary>The program's version (its assembly's).</summary>
        public static string Version => typeof(AboutControl).Assembly.GetName().Version.ToString();
    }
}
