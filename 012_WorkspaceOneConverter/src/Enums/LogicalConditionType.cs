/*
 * Logical joiners whose Description strings are upper case; End is described as "END".
 */
using System.ComponentModel;

namespace WorkspaceOneConverter.Enums
{
    internal enum LogicalConditionType
    {
        [Description("END")]
        End,
        [Description("AND")]
        And,
        [Description("OR")]
        Or
    }
}
