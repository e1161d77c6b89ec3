/*
 * Copies every Intune connection in the daemon settings to the server, encrypting its credentials
 * on the way. PerfromIntuneConnectionMigration picks one of two sources for each connection's
 * assignment groups. They come either from the comma lists saved in settings or from an empty list
 * once only encryption is still pending. On success it marks both settings flags done and saves
 * the settings. SaveIntuneConnection instead asks the distribution service for the live groups and
 * flags the ones named in ObjectIds. Every path ends in SaveIntuneConnectionDetailsToSvm, one
 * server call per connection.
 */
using Welrotec.PatchPublisher.API.Distribution;
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Contexts;
using Welrotec.PatchPublisher.Core.Contexts.Svm;
using Welrotec.PatchPublisher.Core.Extensions;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Enum;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Daemon.Svm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon.Svm
{
    class SaveIntuneConnectionToSvm
    {
        private const string PassPhrase = "ENCRYPTION_PASSPHRASE_PLACEHOLDER";
        private static readonly IEnumerable<IntuneGroup> assignmentGroupsMaster;
        /// <summary>
        /// Result of the last migration run; it is static, so it is shared by all callers and
        /// overwritten on each run.
        /// </summary>
        static bool intuneDBOperationResult = false;

        public static async Task PerfromIntuneConnectionMigration(IPatchPublisherSettings toolSettings, IDistributionService distributionService, ISvmApi svm)
        {
            DaemonLogger.Log.Info(DaemonConstants.IntuneMigrationStarted);
            // Only the case where the database step is done but encryption is CompletionInProgress
            // resends connections with empty group lists. Every other combination rebuilds the
            // groups from the settings file.
            if (toolSettings.IsDBOperationForIntuneDone && (toolSettings.DBOperationForIntuneEncryptionDone == EncryptionStatus.CompletionInProgress))
            {
                intuneDBOperationResult = await SaveIntuneConnectionEncryptionFromFile(toolSettings, distributionService, svm);
            }
            else {
                intuneDBOperationResult = await SaveIntuneConnectionFromFile(toolSettings, distributionService, svm);
            }
            // Settings are changed and saved only on success, so a failed run leaves the flags as
            // they were and the migration repeats next time.
            if (intuneDBOperationResult)
            {
                DaemonLogger.Log.Info(DaemonConstants.IntuneMigrationCompleted);
                toolSettings.IsDBOperationForIntuneDone = true;
                toolSettings.DBOperationForIntuneEncryptionDone = EncryptionStatus.Completed;
                await DaemonSettings.Save(toolSettings);
            }
            else
            {
                DaemonLogger.Log.Info(DaemonConstants.IntuneMigrationFailed);
            }
        }


        /// <summary>
        /// Returns false at the first connection the server does not confirm. Connections sent
        /// before it stay saved, and later ones are not tried. With no Intune systems it returns
        /// true.
        /// </summary>
        public static async Task<bool> SaveIntuneConnection(IPatchPublisherSettings toolSettings, IDistributionService distributionService, ISvmApi svm)
        {
            IEnumerable<ITargetGroup> assignmentGroups = new List<ITargetGroup>();

            foreach (var intuneSystem in toolSettings.DistributionSystems.Where(x => x.DistributionType == DistributionSystemType.Intune))
            {

                var distributionSystemSettings = (IntuneDistributionSystem)intuneSystem;
                assignmentGroups = await GetAssignmentGroups(distributionSystemSettings, toolSettings, distributionService);

                // A failed lookup returns null from GetAssignmentGroups, and the connection is
                // then saved with an empty group list instead of being skipped.
                if (assignmentGroups == null || assignmentGroups.Count() == 0)
                    distributionSystemSettings.AssignmentGroupsMaster = new List<IntuneGroup>();
                else
                    distributionSystemSettings.AssignmentGroupsMaster = SetAssignmentGroupsFlag(assignmentGroups, distributionSystemSettings.ObjectIds);

                // The false argument and the connection name go to the context unchanged. Only its
                // DistributionSystem is used after this.
                var contextContainer = new DistributionSystemTestConnectionContext(distributionSystemSettings, false, distributionSystemSettings.ConnectionName);
                var context = contextContainer.DistributionSystem;

                if (!(await SaveIntuneConnectionDetailsToSvm(context, toolSettings, svm)).Data)
                {
                    return false;
                }
            }
            return true;
        }

        public static async Task<bool> SaveIntuneConnectionFromFile(IPatchPublisherSettings toolSettings, IDistributionService distributionService, ISvmApi svm)
        {
            foreach (var intuneSystem in toolSettings.DistributionSystems.Where(x => x.DistributionType == DistributionSystemType.Intune))
            {

                var distributionSystemSettings = (IntuneDistributionSystem)intuneSystem;

                //migration start from the file
                var connectionIdList = distributionSystemSettings.ObjectIds?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                var assignmentGroupList = distributionSystemSettings.AssignmentGroups?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

                List<IntuneGroup> groups = new List<IntuneGroup>();
                if (assignmentGroupList != null && connectionIdList != null)                    
                {
                    // The loop stops at the first index with no matching Id. For example,
                    // ObjectIds "a,b" with AssignmentGroups "G1,G2,G3" gives (a,G1) and (b,G2),
                    // and G3 is dropped. If either list is null, the group list stays empty.
                    for (int i = 0; i < assignmentGroupList.Count(); i++)
                    {
                        if (i >= connectionIdList.Count || string.IsNullOrEmpty(connectionIdList[i]))
                            break;

                        // Groups rebuilt from the file are all marked selected, because the file
                        // keeps only the chosen groups.
                        groups.Add(new IntuneGroup(connectionIdList[i], assignmentGroupList[i], true));

                    }
                }
                distributionSystemSettings.AssignmentGroupsMaster = groups;

                //migration end
                var contextContainer = new DistributionSystemTestConnectionContext(distributionSystemSettings, false, distributionSystemSettings.ConnectionName);
                var context = contextContainer.DistributionSystem;

                if (!(await SaveIntuneConnectionDetailsToSvm(context, toolSettings, svm)).Data)
                {
                    return false;
                }
            }
            return true;
        }

        public static async Task<bool> SaveIntuneConnectionEncryptionFromFile(IPatchPublisherSettings toolSettings, IDistributionService distributionService, ISvmApi svm)
        {

            foreach (var intuneSystem in toolSettings.DistributionSystems.Where(x => x.DistributionType == DistributionSystemType.Intune))
            {
                
                var distributionSystemSettings = (IntuneDistributionSystem)intuneSystem;
                List<IntuneGroup> groups = new List<IntuneGroup>();
  
                // Each connection is resent with an empty group list, so only its credentials are
                // sent again, now encrypted.
                distributionSystemSettings.AssignmentGroupsMaster = groups;

                var contextContainer = new DistributionSystemTestConnectionContext(distributionSystemSettings, false, distributionSystemSettings.ConnectionName);
                var context = contextContainer.DistributionSystem;

                if (!(await SaveIntuneConnectionDetailsToSvm(context, toolSettings, svm)).Data)
                {
                    return false;
                }
            }
            return true;
        }

        public static async Task<IEnumerable<ITargetGroup>> GetAssignmentGroups(IntuneDistributionSystem distributionSystemSettings, IPatchPublisherSettings toolSettings, IDistributionService distributionService)
        {
            try
            {
                // Progress reports go to ReportProgress, which discards them.
                IProgress<ProgressData> progress = new Progress<ProgressData>(ReportProgress);

                // The lookup runs on a new Intune system built from the saved credentials and
                // category, not on the settings object itself, so the call cannot change the
                // stored connection.
                Response<IEnumerable<ITargetGroup>> response = await distributionService.GetAssignmentGroups
                    (
                        new DistributionSystemContext
                        (
                            new IntuneDistributionSystem
                            (
                                distributionSystemSettings.ConnectionName,
                                distributionSystemSettings.ClientId,
                                distributionSystemSettings.TenantId,
                                distributionSystemSettings.ClientSecret,
                                distributionSystemSettings.AppCategory,
                                string.Empty,
                                string.Empty,
                                assignmentGroupsMaster
                            )
                        ),
                        toolSettings, DaemonLogger.Log, progress);

                // A failed response is only logged. Its Data is still returned, and the caller
                // treats null or empty as no groups.
                if (!response.IsSuccess)
                    DaemonLogger.Log.Error(response.Error.Message);

                return response.Data;
            }
            catch (Exception ex)
            {
                DaemonLogger.Log.LogException(ex);
                // Any exception becomes null, which SaveIntuneConnection handles the same as an
                // empty result.
                return null;
            }
        }

        /// <summary>
        /// Runs lazily through yield, so nothing is flagged until the sequence is enumerated, and
        /// flags are reset on every pass. Each item is cast to IntuneGroup and changed in place.
        /// With ids "g1,g3" and groups g1, g2, g3, g1 and g3 come out selected and g2 does not.
        /// </summary>
        private static IEnumerable<IntuneGroup> SetAssignmentGroupsFlag(IEnumerable<ITargetGroup> intuneAssignmentGroups, string assignmentGroupIds)
        {
            var assignmentGroupList = assignmentGroupIds?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            foreach (IntuneGroup group in intuneAssignmentGroups)
            {
                if (assignmentGroupList != null && assignmentGroupList.ToList().Contains(group.Id))
                    group.Selected = true;
                else
                    group.Selected = false;

                yield return group;
            }
        }
        /// <summary>
        /// Only Intune systems are sent. Any other type, and any exception, yields a
        /// default-constructed response, and callers read its Data as the success flag.
        /// </summary>
        public static async Task<Response<bool>> SaveIntuneConnectionDetailsToSvm(IDistributionSystem data, IPatchPublisherSettings settings, ISvmApi svm)
        {
            try
            {
                if (data.DistributionType == DistributionSystemType.Intune)
                {

                    // Client id, secret and tenant id are encrypted with the class passphrase
                    // before they leave the process. The app category is sent as plain text.
                    var clientId = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).ClientId, PassPhrase);
                    var clientSecret = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).ClientSecret, PassPhrase);
                    var tenantId = Encryptor.EncryptForServer(((IntuneDistributionSystem)data).TenantId, PassPhrase);
                    var appCategory = ((IntuneDistributionSystem)data).AppCategory;
                    // ToList runs any deferred sequence from SetAssignmentGroupsFlag exactly once
                    // here. Each group is then copied into a new IntuneGroup, so the request does
                    // not share objects with the settings.
                    var assignmentGroups = ((IntuneDistributionSystem)data).AssignmentGroupsMaster?.ToList();
                    List<IntuneGroup> intuneGroups = null;
                    if (assignmentGroups != null)
                    {
                        intuneGroups = assignmentGroups.Select(group => new IntuneGroup(group.Id, group.Name, group.Selected)).ToList();
                    }
                    // Every connection is sent as AddNew with retry off. The connection name fills
                    // both name slots of the request, and the last field is always zero.
                    return await svm.AddOrEditConnection(new ConnectionRequestContext
                    {
                        Data = new ConnectionRequestData
                        (
                            data.ConnectionName,
                            clientId,
                            tenantId,
                            clientSecret,
                            appCategory,
                            data.DistributionType,
                            intuneGroups,
                            data.ConnectionName,
                            0
                        ), 
                        ActionType = SvmConnectionActionType.AddNew
                    },
                    false);
                }
                return new Response<bool>();
            }
            catch (Exception e)
            {
                DaemonLogger.Log.LogException(e);
                return new Response<bool>();
            }
        }

        private static void ReportProgress(ProgressData obj)
        {

        }
    }
}
