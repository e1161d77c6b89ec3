namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// TestSvmConnectionCommand
    /// </summary>
    public class TestSvmConnectionCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of TestSvmConnectionCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public TestSvmConnectionCommand(IPatchPublisherToolView editorView)
        {
            // The handler reads both the password control and the tool settings through this view,
            // and calls it without a null check.
            this.EditorView = editorView;
        }

        /// <summary>
        /// Gets EditorView
        /// </summary>
        public IPatchPublisherToolView EditorView { get; }
    }
}
