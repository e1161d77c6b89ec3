/*
 * Fetches Intune assignment groups and saves each configured Intune connection through the SVM
 * service, reporting progress and errors to the message publisher. GetAssignmentGroups copies a
 * connection's credentials into a new distribution system object, asks the distribution service
 * for the groups and returns the response data, or null after an exception. Three save methods
 * walk every Intune entry of the tool settings and fill its AssignmentGroupsMaster from the
 * server, from the comma-separated ids and names kept in the settings, or with an empty list. Each
 * of them stops with false at the first save whose response data is false.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.API.Svm;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Controls.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Services
{
    public class IntunePortalService
    {
        static readonly IEnumerable<IntuneGroup> assignmentGroupsMaster;
        public static async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IMessagePublisher messagePublisher, IntuneDistributionSystem distributionSystemSettings, IPatchPublisherSettings toolSettings, IDistributionService distributionService, string groupName = null, bool newRequest = true)
        {
            try
            {
                messagePublisher.ReportProgress("Fetching assignment groups from intune server. This might take a while...");

                // Only the connection name, client id, tenant id, secret and category come from
                // the given settings; the groups are requested with this new object, not with the
                // settings instance.
                var intuneDistributionSystem = new IntuneDistributionSystem(distributionSystemSettings.ConnectionName, distributionSystemSettings.ClientId,
                     distributionSystemSettings.TenantId, distributionSystemSettings.ClientSecret, distributionSystemSettings.AppCategory, string.Empty, string.Empty, assignmentGroupsMaster);

                // Progress<T> posts each report to the synchronization context captured here, so a
                // call from the UI thread keeps the publisher's updates on that thread.
                var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
                var distributionSystemContext = new DistributionSystemContext(intuneDistributionSystem);
                var response = await distributionService.GetAssignmentGroups(distributionSystemContext, toolSettings, Logger.Log, progress, groupName, newRequest);
                if (response.IsSuccess)
                {
                    messagePublisher.ReportProgress("Assignment group fetched successfully.");
                }
                else
                {
                    messagePublisher.ReportProgress($"ERROR: Unable to connect to Intune server. {response.Error.Message}");
                    Welrotec.PatchPublisher.Logging.Logging.Logger.Error(response.Error.Message);
                }
                // The data is returned on failure too, after the error is reported, so callers
                // must handle whatever the service puts there, null included.
                return response.Data;
            }
            catch (Exception ex)
            {
                Welrotec.PatchPublisher.Logging.Logging.Logger.LogException(ex);
                messagePublisher.ReportProgress($"ERROR: Unable to connect to Intune. {ex.Message}");
                // SaveIntuneConnection treats this null like an empty group list.
                return null;
            }

        }

        public static async Task<bool> SaveIntuneConnection(IMessagePublisher messagePublisher, IPatchPublisherSettings toolSettings, ISvmService svmService, IDistributionService distributionService)
        {
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            // Every Intune-type entry must be an IntuneDistributionSystem or the cast below
            // throws; with no Intune entries the loop is skipped and true is returned.
            foreach (var distroSystem in toolSettings.DistributionSystems.Where(x => x.DistributionType == DistributionSystemType.Intune))
            {
                IEnumerable<ITargetGroup> intuneAssignmentGroups = new List<ITargetGroup>();
                var distributionSystemSettings = (IntuneDistributionSystem)distroSystem;
               
                intuneAssignmentGroups = await GetAssignmentGroups(messagePublisher, distributionSystemSettings, toolSettings, distributionService, null, true);
                if (intuneAssignmentGroups == null || intuneAssignmentGroups.Count() == 0)
                {
                    distributionSystemSettings.AssignmentGroupsMaster = new List<IntuneGroup>();
                }
                else
                {
                    // SetAssignmentGroupsFlag is lazy: the Selected flags are set when
                    // AssignmentGroupsMaster is enumerated, and set again on each later
                    // enumeration.
                    distributionSystemSettings.AssignmentGroupsMaster = SetAssignmentGroupsFlag(intuneAssignmentGroups, distributionSystemSettings.ObjectIds);

                }
                // A false result ends the method at once, so Intune connections later in the list
                // are not saved.
                var response = await svmService.SaveIntuneConnection(new DistributionSystemTestConnectionContext(distributionSystemSettings), toolSettings, progress);
                if (!response.Data)
                {
                    return false;
                }
            }
            return true;
        }

        public static async Task<bool> SaveIntuneConnectionFromFile(IMessagePublisher messagePublisher, IPatchPublisherSettings toolSettings, ISvmService svmService, IDistributionService distributionService)
        {
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            foreach (var distroSystem in toolSettings.DistributionSystems.Where(x => x.DistributionType == DistributionSystemType.Intune))
            {
                IEnumerable<ITargetGroup> intuneAssignmentGroups = new List<ITargetGroup>();
                var distributionSystemSettings = (IntuneDistributionSystem)distroSystem;

                var objectIDs = distributionSystemSettings.ObjectIds?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                var assignmentGroups = distributionSystemSettings.AssignmentGroups?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                var intuneGroups = new List<IntuneGroup>();
                // If either setting is missing, the connection is saved with an empty group list.
                if (assignmentGroups != null && objectIDs != null)
                {
                    // Ids and names pair by position: ObjectIds "a1,b2" with AssignmentGroups
                    // "Sales,HR,IT" give (a1, Sales) and (b2, HR), and IT is dropped because it
                    // has no id.
                    for (int i = 0; i < assignmentGroups.Count(); i++)
                    {
                        if(i >= objectIDs.Count || string.IsNullOrEmpty(objectIDs[i])) break;
                        intuneGroups.Add(new IntuneGroup(objectIDs[i], assignmentGroups[i], true));
                    }
                }
                distributionSystemSettings.AssignmentGroupsMaster = intuneGroups;
                

                var response = await svmService.SaveIntuneConnection(new DistributionSystemTestConnectionContext(distributionSystemSettings), toolSettings, progress);
                if (!response.Data)
                {
                    return false;
                }
            }
            return true;
        }

        public static async Task<bool> SaveIntuneConnectionEncryptionFromFile(IMessagePublisher messagePublisher, IPatchPublisherSettings toolSettings, ISvmService svmService,
       IDistributionService distributionService)
        {
            var progress = new Progress<ProgressData>(messagePublisher.ReportProgress);
            foreach (var distroSystem in toolSettings.DistributionSystems.Where(x => x.DistributionType == DistributionSystemType.Intune))
            {
                IEnumerable<ITargetGroup> intuneAssignmentGroups = new List<ITargetGroup>();
                var distributionSystemSettings = (IntuneDistributionSystem)distroSystem;

                List<IntuneGroup> intuneGroups = new List<IntuneGroup>();
                
                // The connection is saved with an empty group list; nothing is fetched from the
                // server or read from the stored ids.
                distributionSystemSettings.AssignmentGroupsMaster = intuneGroups;


                var response = await svmService.SaveIntuneConnection(new DistributionSystemTestConnectionContext(distributionSystemSettings), toolSettings, progress);
                if (!response.Data)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Changes and yields the given objects themselves: with ids "g1,g3" and groups g1, g2, g3,
        /// g1 and g3 become selected and g2 unselected, while null ids unselect all. Matching is
        /// exact and case-sensitive, and every item must be an IntuneGroup.
        /// </summary>
        static IEnumerable<IntuneGroup> SetAssignmentGroupsFlag(IEnumerable<ITargetGroup> intuneAssignmentGroups, string assignmentGroupIds)
        {
            var currentGroupIds = assignmentGroupIds?.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            foreach (var item in intuneAssignmentGroups)
            {
                var interfaceItem = (IntuneGroup)item;
                if (currentGroupIds != null && currentGroupIds.ToList().Contains(interfaceItem.Id))
                {
                    interfaceItem.Selected = true;
                }
                else
                {
                    interfaceItem.Selected = false;
                }
                yield return interfaceItem;
            }
        }
    }
}
