/*
 * Holds the small modal dialogs of the patch views. PathDialogBase collects one path, checks it
 * with an overridable ValidatePath, and closes with Yes only when the check passes. Its two
 * subclasses differ only in their prompt, the status they stamp on the result, and their rule.
 * AddNewLocalisedFilesView keeps a working copy of the package's file list in step with a checked
 * list of languages. ImportPathOpenFileFailureForm only shows a message.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Core.Model.Patch;
using Welrotec.PatchPublisher.ViewModels;

namespace Welrotec.PatchPublisher.Views.PatchManagement.DialogViews
{
    /// <summary>Base of the small path dialogs: a prompt, a text box and Add (Yes) / Cancel.</summary>
    public class PathDialogBase : XtraForm
    {
        /// <summary>
        /// Protected so that subclasses can reach the edit box and the Add button.
        /// </summary>
        protected readonly TextEdit textEditPath;
        protected readonly SimpleButton buttonAdd;

        /// <summary>
        /// The status is stored before any control exists, because the Add handler passes it into
        /// every FilePathToInclude it creates.
        /// </summary>
        protected PathDialogBase(string title, string prompt, string status)
        {
            Status = status;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 130);
            var label = new LabelControl { Name = "labelControlPrompt", Text = prompt, Location = new Point(15, 15), AutoSize = true };
            textEditPath = new TextEdit { Name = "textEditPath", Location = new Point(15, 40), Size = new Size(490, 24) };
            buttonAdd = new SimpleButton { Name = "simpleButtonAdd", Text = "Add", Location = new Point(330, 85), Size = new Size(85, 28) };
            var cancel = new SimpleButton { Name = "simpleButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(420, 85), Size = new Size(85, 28) };
            // Add has no DialogResult of its own, so a failed check keeps the dialog open and
            // shows the error on the edit box. Only a passing check sets Yes and closes it.
            buttonAdd.Click += (s, e) =>
            {
                // The text is trimmed both here and when the result is built, so surrounding
                // spaces never reach the stored path.
                var error = ValidatePath(textEditPath.Text.Trim());
                if (error != null)
                {
                    textEditPath.ErrorText = error;
                    return;
                }
                FilePathToInclude = new FilePathToInclude(textEditPath.Text.Trim(), Status);
                DialogResult = DialogResult.Yes;
            };
            Controls.AddRange(new Control[] { label, textEditPath, buttonAdd, cancel });
            AcceptButton = buttonAdd;
            CancelButton = cancel;
        }

        /// <summary>
        /// Fixed for each subclass through the base constructor and handed to every path this
        /// dialog creates.
        /// </summary>
        protected string Status { get; }

        /// <summary>The path entered (set when the dialog closes with Yes).</summary>
        public FilePathToInclude FilePathToInclude { get; protected set; }

        /// <summary>Shows an existing row for editing.</summary>
        public void LoadView(FilePathToInclude row)
        {
            // With a null row the box keeps whatever text it had. Loading a row does not set
            // FilePathToInclude; only a successful Add does.
            if (row != null)
                textEditPath.Text = row.Path;
        }

        /// <summary>An error text, or null when the path will do.</summary>
        protected virtual string ValidatePath(string path) => string.IsNullOrEmpty(path) ? "Enter a path." : null;
    }

    /// <summary>Asks for a path on the target computers (an applicability path).</summary>
    public class AddNewLocalFileView : PathDialogBase
    {
        public AddNewLocalFileView() : base("Add path", "Path of a file on the target computers (e.g. %ProgramFiles%\\Vendor\\app.exe):", "User Added Path")
        {
            Name = "AddNewLocalFileView";
        }

        /// <summary>
        /// This rejects empty input and the characters * ? " &lt; &gt; |. For example,
        /// "C:\Apps\*.exe" fails, while "%ProgramFiles%\App\a.exe" passes.
        /// </summary>
        protected override string ValidatePath(string path)
            => string.IsNullOrEmpty(path) ? "Enter a path." : path.IndexOfAny(new[] { '*', '?', '"', '<', '>', '|' }) >= 0 ? "The path holds characters a path can't hold." : null;
    }

    /// <summary>Asks for the address of a file that is downloaded when the package is built.</summary>
    public class AddNewWebFileView : PathDialogBase
    {
        public AddNewWebFileView() : base("Add file to download", "Address (http or https) of the file:", "To be dynamically downloaded")
        {
            Name = "AddNewWebFileView";
        }

        protected override string ValidatePath(string path)
            => Uri.TryCreate(path, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps) ? null : "Enter an http or https address.";
    }

    /// <summary>
    /// Lets the user pick the localised installers of the package: each checked language's file
    /// is added to (an unchecked one removed from) the package's file list.
    /// </summary>
    public class AddNewLocalisedFilesView : XtraForm
    {
        private readonly CheckedListBoxControl checkedListLanguages;
        /// <summary>
        /// This is the caller's list itself, not a copy, so Apply's changes to each language's
        /// Checked flag reach the caller.
        /// </summary>
        private List<PatchLanguage> languages = new List<PatchLanguage>();
        /// <summary>
        /// This is a working copy, so the caller's list is unchanged until it reads
        /// FilePathsToInclude after OK.
        /// </summary>
        private List<FilePathToInclude> files = new List<FilePathToInclude>();

        public AddNewLocalisedFilesView()
        {
            Name = "AddNewLocalisedFilesView";
            Text = "Localised files";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 320);
            var label = new LabelControl { Name = "labelControlPrompt", Text = "Languages whose installer the package includes:", Location = new Point(15, 12), AutoSize = true };
            // CheckOnClick is not set, unlike the group lists, so it takes more than a single
            // click to toggle an item.
            checkedListLanguages = new CheckedListBoxControl { Name = "checkedListBoxLanguages", Location = new Point(15, 35), Size = new Size(390, 230) };
            var ok = new SimpleButton { Name = "simpleButtonOk", Text = "OK", Location = new Point(230, 280), Size = new Size(85, 28) };
            var cancel = new SimpleButton { Name = "simpleButtonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(320, 280), Size = new Size(85, 28) };
            ok.Click += (s, e) => { Apply(); DialogResult = DialogResult.Yes; };
            Controls.AddRange(new Control[] { label, checkedListLanguages, ok, cancel });
            CancelButton = cancel;
        }

        /// <summary>The package's file list with the chosen languages' files (set on OK).</summary>
        public List<FilePathToInclude> FilePathsToInclude { get; private set; }

        /// <summary>
        /// Null arguments become empty lists, which gives an empty checklist and an empty result.
        /// </summary>
        public void LoadView(List<PatchLanguage> packageLanguages, List<FilePathToInclude> currentFiles)
        {
            languages = packageLanguages ?? new List<PatchLanguage>();
            files = currentFiles != null ? new List<FilePathToInclude>(currentFiles) : new List<FilePathToInclude>();
            checkedListLanguages.Items.Clear();
            foreach (var language in languages)
            {
                var included = language.Checked || files.Any(f => string.Equals(f.Path, language.Url, StringComparison.OrdinalIgnoreCase));
                // The item's value is the language name, so Apply identifies languages by name.
                // Two languages with the same name are therefore always checked or cleared
                // together.
                checkedListLanguages.Items.Add(language.LanguageName, included);
            }
        }

        private void Apply()
        {
            // The checked values are converted with a null check before their names are compared.
            var chosen = checkedListLanguages.Items.GetCheckedValues().Select(v => v?.ToString()).ToList();
            foreach (var language in languages)
            {
                language.Checked = chosen.Contains(language.LanguageName);
                var existing = files.FirstOrDefault(f => string.Equals(f.Path, language.Url, StringComparison.OrdinalIgnoreCase));
                // A newly checked language adds its Url only if the file is not listed yet and the
                // Url is not empty, so a repeated OK adds no duplicates. Unchecking removes the
                // matching file, whatever status it had.
                if (language.Checked && existing == null && !string.IsNullOrEmpty(language.Url))
                    files.Add(new FilePathToInclude(language.Url));
                else if (!language.Checked && existing != null)
                    files.Remove(existing);
            }
            // Until OK this property stays null, so a caller that sees Cancel gets no list.
            FilePathsToInclude = files;
        }
    }

    /// <summary>Tells that the chosen paths file could not be read.</summary>
    public class ImportPathOpenFileFailureForm : XtraForm
    {
        public ImportPathOpenFileFailureForm()
        {
            Name = "ImportPathOpenFileFailureForm";
            Text = "Import paths";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(540, 120);
            var label = new LabelControl
            {
                Name = "labelControlMessage",
                Text = "The file could not be opened. Close it in any other program, and check that it is\r\na CSV file with a header line and one path per line.",
                Location = new Point(15, 20),
                AutoSize = true
            };
            var ok = new SimpleButton { Name = "simpleButtonOk", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(440, 80), Size = new Size(85, 28) };
            Controls.AddRange(new Control[] { label, ok });
            AcceptButton = ok;
            // The single OK button answers both Enter and Escape.
            CancelButton = ok;
        }
    }
}
