using System.Linq;

namespace Welrotec.PatchPublisher.Controller
{
    /// <summary>
    /// Custom Command enumeration.
    /// </summary>
    public enum CustomCommand
    {
        /// <summary>
        /// Enable Logging from embedded log4net file
        /// </summary>
        EnableLogging = 128,

        /// <summary>
        /// Disable Logging and disposes all log resources
        /// </summary>
        DisableLogging,

        /// <summary>
        /// Initiates polling SVM tasks and APMs tasks immediately
        /// </summary>
        PollTasksNow,

        /// <summary>
        /// Reloads the pubsettings.config
        /// </summary>
        ReloadConfig,

        /// <summary>
        /// Clears cached items in DB, depending on entity id passed
        /// </summary>
        ClearCache,

        /// <summary>
        /// Removes all SVM tasks from the DB. 
        /// </summary>
        FlushTasks

    };
}
