using System;

namespace ConfigManagerPlugin.Models
{
    /// <summary>
    /// Known versions of SCCM.
    /// </summary>
    public enum SCCMVersion
    {
        /// <summary>
        /// Current Version of SCCM.
        /// </summary>
        SCCM16Higher = -1,

        /// <summary>
        /// Unknown Version of SCCM.
        /// </summary>
        SCCM_Unknown = 0,

        /// <summary>
        /// SCCM 2007 Version 4.00 = 4.
        /// </summary>
        SCCM07 = 4,

        /// <summary>
        /// SCCM 2012 Version 5.00 = 5.
        /// </summary>
        SCCM12 = 5,

        /// <summary>
        /// SCCM version 1610.
        /// </summary>
        SCCM1610 = 1610,

        /// <summary>
        /// SCCM version 1710.
        /// </summary>
        SCCM1710 = 1710,
    }
}
