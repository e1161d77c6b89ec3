/*
 * AddVersionRule writes the chosen member's Description as the Version criterion's operator. Every
 * description carries a Version prefix, and the two or-equal members drop "Or" from the text, for
 * example VersionGreaterThanEquals.
 */
using System.ComponentModel;

namespace WorkspaceOneConverter.Enums
{
    internal enum VersionOperatorType
    {
        [Description("VersionEquals")]
        Equals,
        [Description("VersionNotEqualTo")]
        NotEqualTo,
        [Description("VersionGreaterThan")]
        GreaterThan,
        [Description("VersionLessThan")]
        LessThan,
        [Description("VersionGreaterThanEquals")]
        GreaterThanOrEquals,
        [Description("VersionLessThanEquals")]
        LessThanOrEquals
    }
}
