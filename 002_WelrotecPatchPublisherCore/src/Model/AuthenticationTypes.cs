using System.ComponentModel;

namespace Welrotec.PatchPublisher.Core.Model
{
    /// <summary>
    /// Windows is zero, so a default value selects Windows authentication.
    /// </summary>
    public enum AuthenticationTypes
    {
        [Description("Windows")]
        Windows = 0,

        [Description("Server")]
        Server = 1,

        /// <summary>No credentials (a ConfigMgr content location reached anonymously).</summary>
        [Description("None")]
        None = 2
    }
}
