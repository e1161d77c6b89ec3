/*
 * Publisher for .exe packages; it keeps the base upload, install and create behaviour unchanged.
 */
using Welrotec.PatchPublisher.Core.Model.Ws1;

namespace WorkspaceOnePlugin.PackagePublishers
{
    internal class ExePublisher: PackagePublisherBase
    {
        internal ExePublisher(WorkspaceOneDistributionSystem connectionData) : base(connectionData) { }
    }
}
