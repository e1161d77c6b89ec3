/*
 * Holds a single internal string constant for the tree code to share.
 */
namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// TreeConstants.
    /// </summary>
    internal static class TreeConstants
    {
        internal const string Empty = "";
    }
}
