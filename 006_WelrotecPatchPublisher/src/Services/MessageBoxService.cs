/*
 * Shows DevExpress XtraMessageBox dialogs with a fixed icon for each kind of message, and returns
 * the pressed button where the caller needs a choice.
 */
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace Welrotec.PatchPublisher.Services
{
    public class MessageBoxService : IMessageBoxService
    {
        /// <summary>
        /// The constructor sets static XtraMessageBox options, so creating any instance changes
        /// them for every later XtraMessageBox in the process; HTML text is off, so markup in a
        /// message shows as literal text.
        /// </summary>
        public MessageBoxService()
        {
            XtraMessageBox.AllowCustomLookAndFeel = true;
            XtraMessageBox.AllowHtmlText = false;
            XtraMessageBox.SmartTextWrap = true;
        }

        /// <summary>
        /// The two-argument warning asks a Yes/No question, while the two-argument ShowError and
        /// ShowInfo offer only OK and return nothing.
        /// </summary>
        public DialogResult ShowWarning(string message, string caption)
        {
            return XtraMessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        public DialogResult ShowWarning(string message, string caption, MessageBoxButtons buttons)
        {
            return XtraMessageBox.Show(message, caption, buttons, MessageBoxIcon.Warning);
        }

        public DialogResult ShowQuestion(string message, string caption)
        {
            return XtraMessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        public void ShowError(string message, string caption)
        {
            XtraMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowSessionExpiredError()
        {
            XtraMessageBox.Show("Session expired. Please login again", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public DialogResult ShowError(string message, string caption, MessageBoxButtons buttons)
        {
            return XtraMessageBox.Show(message, caption, buttons, MessageBoxIcon.Error);
        }

        public void ShowInfo(string message, string caption)
        {
            XtraMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
