/*
 * Version comparison choices, including Any. Each Description repeats the member name exactly.
 */
using System.ComponentModel;

namespace WorkspaceOneConverter.Enums
{
    internal enum VersionConditionType
    {
        [Description("Any")]
        Any,
        [Description("EqualTo")]
        EqualTo,
        [Description("GreaterThan")]
        GreaterThan,
        [Description("LessThan")]
        LessThan
    }
}
