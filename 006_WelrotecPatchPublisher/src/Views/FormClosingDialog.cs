/*
 * Builds the modal save prompt shown when closing. Its Yes, No and Cancel buttons each close the
 * form with their own DialogResult. The caller reads that result together with
 * IsStartServiceChecked to decide whether to save and whether to restart.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>
    /// Asked when the main window closes: Yes saves the settings, No closes without saving,
    /// Cancel does neither; the check box also restarts the service.
    /// </summary>
    public class FormClosingDialog : XtraForm
    {
        private readonly CheckEdit checkEditStartService;

        public FormClosingDialog()
        {
            Name = "FormClosingDialog";
            Text = "SVM Patch Publisher";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 150);

            var question = new LabelControl { Name = "labelControlQuestion", Text = "Do you want to save the settings before closing?", Location = new Point(20, 20), AutoSize = true };
            // The check box starts unchecked unless the caller sets IsStartServiceChecked before
            // showing the dialog.
            checkEditStartService = new CheckEdit { Name = "checkEditStartService", Location = new Point(20, 55), Size = new Size(400, 24) };
            checkEditStartService.Properties.Caption = "Restart the SVM Patch Publisher service";
            var yes = new SimpleButton { Name = "simpleButtonYes", Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(160, 105), Size = new Size(80, 28) };
            var no = new SimpleButton { Name = "simpleButtonNo", Text = "No", DialogResult = DialogResult.No, Location = new Point(250, 105), Size = new Size(80, 28) };
            var cancel = new SimpleButton { Name = "simpleButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(340, 105), Size = new Size(80, 28) };
            Controls.AddRange(new Control[] { question, checkEditStartService, yes, no, cancel });
            // Enter answers Yes and Escape answers Cancel, so a keyboard close never takes the No
            // path.
            AcceptButton = yes;
            CancelButton = cancel;
        }

        /// <summary>
        /// The property passes straight through to the check box. It can be set before ShowDialog
        /// to pre-tick the box and read afterwards.
        /// </summary>
        public bool IsStartServiceChecked
        {
            get => checkEditStartService.Checked;
            set => checkEditStartService.Checked = value;
        }
    }
}
