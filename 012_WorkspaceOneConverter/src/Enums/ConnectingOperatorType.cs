/*
 * Connecting operators whose Description text the builders write into If and Rule objects through
 * GetDescription.
 */
using System.ComponentModel;
using WorkspaceOneConverter.Extensions;

namespace WorkspaceOneConverter.Enums
{
    public enum ConnectingOperatorType
    {
        [Description("And")]
        And,

        [Description("Or")]
        Or
    }
}
