namespace Welrotec.PatchPublisher.Commands
{
    using Controls.Core.Commands;
    using ViewModels;

    /// <summary>
    /// AboutCommand
    /// </summary>
    public class AboutCommand : ICommand
    {
        /// <summary>
        /// initializes a new instance of AboutCommand
        /// </summary>
        /// <param name="editorView">IPatchPublisherToolView</param>
        public AboutCommand(IPatchPublisherToolView editorView)
        {
            // AboutHandler calls ShowAboutPage on this view without a null check, so the view must
            // be set.
            this.EditorView = editorView;
        }

        /// <summary>
        /// Gets EditorView
        /// </summary>
        public IPatchPublisherToolView EditorView { get; }
    }
}
