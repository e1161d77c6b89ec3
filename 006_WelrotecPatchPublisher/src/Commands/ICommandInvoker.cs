namespace Welrotec.PatchPublisher.Commands
{
    using System.Threading.Tasks;

    /// <summary>
    /// ICommandInvoker
    /// </summary>
    public interface ICommandInvoker
    {
        /// <summary>
        /// Invokes the named command.
        /// </summary>
        /// <param name="name">command name</param>
        /// <param name="source">source</param>
        /// <returns>Task</returns>
        Task InvokeAsync(string name, string source);
    }
}
