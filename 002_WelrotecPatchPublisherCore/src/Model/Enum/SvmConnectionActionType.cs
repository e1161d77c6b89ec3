/*
 * Holds daemon logging flags, connection action kinds and data request kinds.
 */
using System;

namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    /// <summary>
    /// Each value is a distinct power of two, so values combine bitwise. For example, Etw | File
    /// gives 1 + 8 = 9.
    /// </summary>
    [Flags]
    public enum DaemonLogMethod
    {
        None = 0,
        Etw = 1,
        EventLog = 2,
        Trace = 4,
        File = 8

    }
    /// <summary>
    /// Both action enums start at 1, so an unset value of 0 matches no member.
    /// </summary>
    public enum SvmConnectionActionType
    {
        AddNew = 1, Update = 2, Delete = 3
    }

    public enum SvmServiceConnectionActionType
    {
        AddNew = 1, Update = 2, Delete = 3
    }

    public enum SvmDataRequestType
    {
        TemplateDetail = 0
    }
}
