using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Welrotec.PatchPublisher.Constants;
using Welrotec.PatchPublisher.Core;

namespace Welrotec.PatchPublisher.Controls.Core
{
    /// <summary>Where commands and views report what they do (the output pane).</summary>
    public interface IMessagePublisher
    {
        void ReportProgress(string message);

        void ReportProgress(ProgressData progress);

        void ReportError(string message);
    }

    /// <summary>
    /// The output pane at the bottom of the main window: a read-only text box that each report
    /// appends a line to; reports from other threads are marshalled to the control's thread.
    /// </summary>
    public class OutputControl : XtraUserControl, IMessagePublisher
    {
        private readonly MemoEdit memoEditOutput;

        public OutputControl()
        {
            Name = "outputControl";
            Dock = DockStyle.Fill;
            memoEditOutput = new MemoEdit { Name = "memoEditOutput", Dock = DockStyle.Fill };
            memoEditOutput.Properties.ReadOnly = true;
            Controls.Add(memoEditOutput);
        }

        /// <summary>All text the pane shows.</summary>
        public string OutputText => memoEditOutput.Text;

        public void ReportProgress(string message)
        {
            if (message == null)
                return;
            Append(message.EndsWith(Environment.NewLine) ? message : message + Environment.NewLine);
        }

        public void ReportProgress(ProgressData progress)
        {
            if (progress == null)
                return;
            ReportProgress(progress.IsError ? "ERROR: " + progress.Message : progress.Message);
        }

        public void ReportError(string message) => ReportProgress("ERROR: " + message);

        /// <summary>Points the user at the UI log file after a failure.</summary>
        public void ReportLogFileMessage()
        {
            ReportProgress("For more details see the log file: " + Welrotec.PatchPublisher.Extensions.ObjectExtensions.ResolveSpecialFolder(null, ToolConstants.DefaultUiLogFile));
        }

        public void ClearTasksWindow() => RunOnUi(() => memoEditOutput.Text = string.Empty);

        private void Append(string text) => RunOnUi(() => memoEditOutput.Text += text);

        private void RunOnUi(Action action)
        {
            if (InvokeRequired && IsHandleCreated)
                BeginInvoke(action);
            else
                action();
        }
    }

    /// <summary>
    /// Shows the wait cursor until disposed. block: the whole application shows it (not only the
    /// current control); changeNow: at once; toolView: the main window whose ribbon buttons are
    /// disabled meanwhile.
    /// </summary>
    public sealed class CursorWait : IDisposable
    {
        private readonly Cursor previous;
        private readonly bool block;
        private readonly Welrotec.PatchPublisher.ViewModels.IPatchPublisherToolView toolView;

        public CursorWait(bool block = false, bool changeNow = true, Welrotec.PatchPublisher.ViewModels.IPatchPublisherToolView toolView = null)
        {
            this.block = block;
            this.toolView = toolView;
            previous = Cursor.Current;
            if (block)
                Application.UseWaitCursor = true;
            if (changeNow)
                Cursor.Current = Cursors.WaitCursor;
            toolView?.HandleButtonStatus(Welrotec.PatchPublisher.Commands.ViewStatus.InProgress);
        }

        public void Dispose()
        {
            if (block)
                Application.UseWaitCursor = false;
            Cursor.Current = previous ?? Cursors.Default;
            toolView?.HandleButtonStatus(Welrotec.PatchPublisher.Commands.ViewStatus.Completed);
        }
    }
}
