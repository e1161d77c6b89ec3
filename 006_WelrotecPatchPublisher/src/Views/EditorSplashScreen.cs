/*
 * Builds a fixed-size white splash window with a bold title and a static status line.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;

namespace Welrotec.PatchPublisher.Views
{
    /// <summary>The splash shown while the main window loads its settings and first view.</summary>
    public class EditorSplashScreen : SplashScreen
    {
        public EditorSplashScreen()
        {
            Name = "EditorSplashScreen";
            ClientSize = new Size(420, 140);
            BackColor = Color.White;
            var title = new LabelControl { Name = "labelControlTitle", Text = "SVM Patch Publisher", Location = new Point(24, 30), AutoSize = true };
            // The title reuses the form's own font family, enlarged to 16 points and bold. The
            // status label keeps the default font.
            title.Font = new Font(Font.FontFamily, 16f, FontStyle.Bold);
            var status = new LabelControl { Name = "labelControlStatus", Text = "Starting...", Location = new Point(24, 85), AutoSize = true };
            Controls.Add(title);
            Controls.Add(status);
        }
    }
}
