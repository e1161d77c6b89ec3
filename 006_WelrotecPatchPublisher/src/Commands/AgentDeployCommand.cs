namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// AgentDeployCommand
    /// </summary>
    public class AgentDeployCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of AgentDeployCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public AgentDeployCommand(IPatchPublisherToolView editorView)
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
