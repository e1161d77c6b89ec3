namespace Welrotec.PatchPublisher.Services
{
    using System.Threading.Tasks;

    /// <summary>
    /// Tool upgrade service
    /// </summary>
    public interface IToolUpgradeService
    {
        /// <summary>
        /// Perform all upgrade actions.
        /// </summary>
        /// <returns>Task</returns>
        Task HandleUpgrade();
    }
}
