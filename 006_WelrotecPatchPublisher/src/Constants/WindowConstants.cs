namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// WindowConstants
    /// </summary>
    internal static class WindowConstants
    {
        /// <summary>
        /// WindowTitle
        /// </summary>
        internal const string Title = "SVM Patch Publisher Tool";
    }
}
