/*
 * A fixed welcome page for the patch publisher's main window. It shows a bold title and two lines
 * of text saying where to begin. It holds no data, so the IView members that load, save and bind
 * data have no work to do.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>The start page: what the program does and where to begin.</summary>
    public class StartPageControl : XtraUserControl, IView
    {
        public StartPageControl()
        {
            Name = "StartPageControl";
            // Fill makes the page take the whole host panel, so the labels keep their fixed
            // offsets from its top-left corner.
            Dock = DockStyle.Fill;
            var title = new LabelControl { Name = "labelControlTitle", Text = "SVM Patch Publisher", Location = new Point(24, 24), AutoSize = true };
            // The title keeps the control's own font family and only changes size and weight, so
            // it matches the rest of the page.
            title.Font = new Font(Font.FontFamily, 16f, FontStyle.Bold);
            // The text label sits at y 70, below the enlarged title at y 24. The two lines are
            // separated by CRLF inside one label.
            var text = new LabelControl
            {
                Name = "labelControlText",
                Location = new Point(24, 70),
                AutoSize = true,
                Text = "Publishes patches from the Software Vulnerability Manager to your distribution systems.\r\n" +
                       "Start with Tool Settings (the SVM server and account), then add your distribution systems."
            };
            Controls.Add(title);
            Controls.Add(text);
        }

        /// <summary>
        /// The page shows no settings, so nothing is read from them here and the save and bind
        /// members below are empty as well.
        /// </summary>
        public void LoadViewData(IPatchPublisherSettings settings)
        {
        }

        public void SaveViewData()
        {
        }

        public void SetDataSource()
        {
        }
    }
}
