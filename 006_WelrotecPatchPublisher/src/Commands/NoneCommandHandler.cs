namespace Welrotec.PatchPublisher.Commands
{
    using System.Threading.Tasks;
    using Controls.Core.Commands;

    /// <summary>
    /// NoneCommandHandler
    /// </summary>
    public class NoneCommandHandler : ICommandHandler<NoneCommand>
    {
        /// <summary>
        /// HandleAsync
        /// </summary>
        /// <param name="command">NoneCommand</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        public Task HandleAsync(NoneCommand command, string source)
        {
            // Returns an already completed task, so handling NoneCommand does nothing and finishes
            // at once.
            return Task.CompletedTask;
        }
    }
}
