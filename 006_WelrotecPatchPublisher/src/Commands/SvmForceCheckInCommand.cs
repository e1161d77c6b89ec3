namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// SvmForceCheckInCommand
    /// </summary>
    public class SvmForceCheckInCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of SvmForceCheckInCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public SvmForceCheckInCommand(IPatchPublisherToolView editorView)
        {
            // The handler asks the daemon service to check in and reports on this view's status bar and buttons.
            this.EditorView = editorView;
        }

        /// <summary>
        /// Gets EditorView
        /// </summary>
        public IPatchPublisherToolView EditorView { get; }
    }
}
