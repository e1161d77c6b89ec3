namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// RestartServiceCommand
    /// </summary>
    public class RestartServiceCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of RestartServiceCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public RestartServiceCommand(IPatchPublisherToolView editorView)
        {
            // The handler restarts the daemon service and reports on this view's status bar and buttons.
            this.EditorView = editorView;
        }

        /// <summary>
        /// Gets EditorView
        /// </summary>
        public IPatchPublisherToolView EditorView { get; }
    }
}
