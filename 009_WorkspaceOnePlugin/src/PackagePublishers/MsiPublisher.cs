/*
 * Publisher for .msi packages; it keeps the base upload, install and create behaviour unchanged.
 */
using Welrotec.PatchPublisher.Core.Model.Ws1;

namespace WorkspaceOnePlugin.PackagePublishers
{
    internal class MsiPublisher : PackagePublisherBase
    {
        internal MsiPublisher(WorkspaceOneDistributionSystem connectionData) : base(connectionData) { }
    }
}
