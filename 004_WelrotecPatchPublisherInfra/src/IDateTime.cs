using System;

namespace Welrotec.PatchPublisher.Infra
{
    /// <summary>
    /// A clock: the machine's or a network time server's.
    /// </summary>
    public interface IDateTime
    {
        DateTime Now { get; }
    }
}
