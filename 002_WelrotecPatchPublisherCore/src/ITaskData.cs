namespace Welrotec.PatchPublisher.Core
{
    /// <summary>
    /// The data that a task runs on; each kind of task defines its own members.
    /// </summary>
    public interface ITaskData
    {
    }
}
