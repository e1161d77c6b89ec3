/*
 * Handles the about command by having the command's editor view show its about page.
 */
namespace Welrotec.PatchPublisher.Commands
{
    using System.Threading.Tasks;
    using Controls.Core.Commands;

    /// <summary>
    /// AboutHandler
    /// </summary>
    public class AboutHandler : ICommandHandler<AboutCommand>
    {
        /// <summary>
        /// HandleAsync
        /// </summary>
        /// <param name="command">AboutCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public async Task HandleAsync(AboutCommand command, string source)
        {
            command.EditorView.ShowAboutPage();
            // ShowAboutPage has already run on the calling thread before this await; the empty
            // task only gives the async method something to await.
            await Task.Run(() => { });
        }
    }
}
