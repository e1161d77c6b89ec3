namespace Welrotec.PatchPublisher.Commands
{
    /// <summary>
    /// ViewStatus
    /// </summary>
    public enum ViewStatus
    {
        /// <summary>
        /// EditorInit
        /// </summary>
        EditorInit = 0,

        /// <summary>
        /// InProgress
        /// </summary>
        InProgress = 1,

        /// <summary>
        /// Completed
        /// </summary>
        Completed = 2,

        /// <summary>
        /// Failed
        /// </summary>
        Failed = 3
    }
}
