using System;

namespace Welrotec.PatchPublisher.Core.Model.Enum
{
    /// <summary>
    /// Compression choices. None is 0, so an unset value means no compression.
    /// </summary>
    public enum DataCompression
    {
        None = 0,
        GZip = 1,
        Bz2 = 2
    }
}
