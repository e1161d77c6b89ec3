namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// CustomPackageCommand
    /// </summary>
    public class CustomPackageCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of CustomPackageCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public CustomPackageCommand(IPatchPublisherToolView editorView)
        {
            // The wizard reads the tool settings through this view.
            this.EditorView = editorView;
        }

        /// <summary>
        /// Gets EditorView
        /// </summary>
        public IPatchPublisherToolView EditorView { get; }
    }
}
