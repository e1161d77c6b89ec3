/*
 * Shows an installer script in a monospaced, editable memo under a label that names its language.
 * LoadView sets the text and the language, and GetCurrentScript returns the edited text.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.SPS;

namespace Welrotec.PatchPublisher.Views.PatchManagement
{
    /// <summary>The wizards' script editor: the installer script in the chosen language, editable.</summary>
    public class SpsScriptEditorControl : XtraUserControl
    {
        private readonly LabelControl labelLanguage;
        private readonly MemoEdit memoEditScript;

        public SpsScriptEditorControl()
        {
            Name = "SpsScriptEditorControl";
            labelLanguage = new LabelControl { Name = "labelControlLanguage", Dock = DockStyle.Top, AutoSize = false, Height = 22 };
            memoEditScript = new MemoEdit { Name = "memoEditScript", Dock = DockStyle.Fill };
            memoEditScript.Font = new Font(FontFamily.GenericMonospace, 9f);
            // The Fill memo is added before the Top label. Docking lays out the last-added control
            // first, so the label takes its strip and the memo fills what remains.
            Controls.Add(memoEditScript);
            Controls.Add(labelLanguage);
        }

        /// <summary>The language the script is in.</summary>
        public SpsScriptType ScriptType { get; private set; }

        public void LoadView(string script, SpsScriptType scriptType)
        {
            ScriptType = scriptType;
            labelLanguage.Text = "Script (" + scriptType + ")";
            // Line ends are first reduced to LF and then expanded to CRLF. For example,
            // "a\nb\r\nc" becomes "a\r\nb\r\nc", whereas expanding first would turn "\r\n" into
            // "\r\r\n". A null script shows as empty.
            memoEditScript.Text = (script ?? string.Empty).Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        /// <summary>The script as the user left it.</summary>
        public string GetCurrentScript() => memoEditScript.Text;
    }
}
