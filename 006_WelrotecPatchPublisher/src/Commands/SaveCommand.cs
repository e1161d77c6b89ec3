namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// SaveCommand
    /// </summary>
    public class SaveCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of SaveCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public SaveCommand(IPatchPublisherToolView editorView)
        {
            // SaveHandler reads tool settings from this view and updates its status, so the view
            // must be set.
            this.EditorView = editorView;
        }

        /// <summary>
        /// Gets EditorView
        /// </summary>
        public IPatchPublisherToolView EditorView { get; }
    }
}
