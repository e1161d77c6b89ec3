/*
 * Read-only view of a published package: its id, whether it is approved, and a description.
 */
using Welrotec.PatchPublisher.Daemon.Serialization;
using System;

namespace Welrotec.PatchPublisher.Daemon.Model
{
    public interface IPackageInfo
    {
        Guid Id { get; }
        bool IsApproved { get; }
        string Description { get; }
    }
}
