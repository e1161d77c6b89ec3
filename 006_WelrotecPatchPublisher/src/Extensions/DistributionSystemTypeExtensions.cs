/*
 * Picks the configuration view for a distribution system type and creates a new control on each
 * call. The shared message publisher, distribution service, settings and tool view are passed into
 * it. Each listed type gets its own control. The BigFix and WSUS controls are built without the
 * message box service.
 */
using System.Windows.Forms;
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Controls.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Services;
using Welrotec.PatchPublisher.ViewModels;
using Welrotec.PatchPublisher.Views.DistributionSystems.BigFix;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.SCCM;
using Welrotec.PatchPublisher.Views.DistributionSystems.Tanium;
using Welrotec.PatchPublisher.Views.DistributionSystems.WorkspaceOne;
using Welrotec.PatchPublisher.Views.DistributionSystems.Wsus;

namespace Welrotec.PatchPublisher.Extensions
{
    public static class DistributionSystemTypeExtensions
    {
        public static Control GetControlByType(this DistributionSystemType distributionSystemType, IMessagePublisher messagePublisher, IMessageBoxService messageBoxService, IDistributionService distributionService, IPatchPublisherSettings toolSettings, IPatchPublisherToolView patchPublisherToolView)
        {
            switch (distributionSystemType)
            {
                case DistributionSystemType.Ws1:
                    return new WorkspaceOneControl(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView);
                case DistributionSystemType.Intune:
                    return new IntuneControl(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView);
                case DistributionSystemType.BigFix:
                    return new BigFixControl(messagePublisher, distributionService, toolSettings, patchPublisherToolView);
                case DistributionSystemType.SCCMConnection:
                    return new SCCMControl(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView);
                case DistributionSystemType.Tanium:
                    return new TaniumControl(messagePublisher, messageBoxService, distributionService, toolSettings, patchPublisherToolView);
                // Any type without its own case gets the WSUS control.
                default:
                    return new WsusControl(messagePublisher, distributionService, toolSettings, patchPublisherToolView);
            }
        }
    }
}
