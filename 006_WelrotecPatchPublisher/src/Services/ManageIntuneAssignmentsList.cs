/*
 * Keeps one process-wide working list of Intune assignment groups, each identified by group id,
 * group category, connection id and intent, plus a savepoint copy for cancelling. Groups enter
 * through AddOrUpdateGroup, either directly or after PackageConfigurationsHelper converts
 * IntuneAssignments; new keys are appended and known ones updated. Queries filter by connection
 * and intent or test for the All Users and All Devices categories. CommitIntuneAssingmentsList has
 * to run before an editing session so that RollbackIntuneAssignmentsList can bring the list back
 * when it is cancelled.
 */
using Welrotec.PatchPublisher.Core;
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Views.PatchManagement.Output;
using System.Collections.Generic;
using System.Linq;

namespace Welrotec.PatchPublisher.Services
{
    /// <summary>
    /// Static class to manage all added intune assignment groups
    /// </summary>
    public static class ManageIntuneAssignmentsList
    {
        /// <summary>
        /// Static, so every caller shares this one list until ClearAssignmentsList or a rollback
        /// replaces its contents.
        /// </summary>
        static List<IntuneAssignmentsModel> intuneGroupsList = new List<IntuneAssignmentsModel>();
        /// <summary>
        /// Holds a shallow copy: its entries are the same objects as in the working list, so a
        /// rollback restores which groups are present but not fields that AddOrUpdateGroup changed
        /// in place.
        /// </summary>
        static List<IntuneAssignmentsModel> intuneGroupsListSavepoint = new List<IntuneAssignmentsModel>();

        /// <summary>
        /// Add or update Assignment group in the list.
        /// </summary>
        public static void AddOrUpdateAssignmentGroupList(List<IntuneAssignmentsModel> assignmentGroups)
        {
            foreach (var item in assignmentGroups)
            {
                AddOrUpdateGroup(item);
            }
        }

        /// <summary>
        /// Add or update Assignment group in the list.
        /// </summary>
        public static void AddOrUpdateGroup(IntuneAssignmentsModel group)
        {
            var updateGroup = intuneGroupsList.FirstOrDefault(g => g.GroupId == group.GroupId && g.GroupCategory == group.GroupCategory 
            && g.ConnectionId == group.ConnectionId && g.Intent == group.Intent);
            // The incoming object's name is overwritten before it is stored, so All Users and All
            // Devices entries always carry the fixed display names.
            group.GroupName = GetGroupName(group);
            if (updateGroup != null)
            {   
                // The key fields get the values they already match, so an update only changes
                // GroupName and GroupIncludeExclude.
                updateGroup.GroupName = group.GroupName;
                updateGroup.GroupCategory = group.GroupCategory;
                updateGroup.Intent = group.Intent;
                updateGroup.ConnectionId = group.ConnectionId;
                updateGroup.GroupId = group.GroupId;
                updateGroup.GroupIncludeExclude = group.GroupIncludeExclude;
            }
            else
            {
                intuneGroupsList.Add(group);
            }

        }

        public static string GetGroupName(IntuneAssignmentsModel group)
        {
            if (group.GroupCategory == (int)GroupCategory.AllUsers)
            {
                return "All Users";
            }
            else if (group.GroupCategory == (int)GroupCategory.AllDevices)
            {
                return "All Devices";
            }
            else
            {
                return group.GroupName;
            }
        }

        /// <summary>
        /// Add or update intent groups of the given assignments in the list.
        /// </summary>
        public static void UpdateListWithIntuneAssignments(List<IntuneAssignments> intuneAssignments)
        {
            var groups = PackageConfigurationsHelper.GetIntuneAssignmentsOnConnectionChanges(intuneAssignments);
            foreach (var item in groups)
            {
                AddOrUpdateGroup(item);
            }
        }

        /// <summary>
        /// Delete Intune assignment group from List.
        /// </summary>
        public static bool DeleteGroup(IntuneAssignments group)
        {
            // IntuneAssignments names its fields differently: GroupObjectID is matched with
            // GroupId and IntentType is compared as an int with Intent; only the first match is
            // removed.
            var deleteGroup = intuneGroupsList.FirstOrDefault(g => g.GroupId == group.GroupObjectID && g.ConnectionId == group.ConnectionId &&
            g.Intent == (int)group.IntentType && g.GroupCategory == group.GroupCategory);
            if (deleteGroup != null)
            {
                intuneGroupsList.Remove(deleteGroup);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get selected connections intent groups.
        /// </summary>
        public static List<IntuneAssignmentsModel> GetSelectedConnectionsIntentGroups(int connectionId, int intuneIntent)
        {
            return intuneGroupsList.Where(x => x.ConnectionId == connectionId
               && x.Intent == intuneIntent).ToList();
        }

        /// <summary>
        /// Clear assignmnet groups list.
        /// </summary>
        public static void ClearAssignmentsList()
        {
            intuneGroupsList.Clear();
        }

        /// <summary>
        /// Get all connections assignments.
        /// </summary>
        public static List<IntuneAssignmentsModel> GetAllConnectionsAssignmentGroups()
        {
            // A new list is returned, so callers can add or remove without touching the shared
            // list, though the entries themselves are shared.
            return new List<IntuneAssignmentsModel>(intuneGroupsList);
        }

        public static bool IsListContainsAllUser(int connectionId)
        {
            return intuneGroupsList.Any(x => x.ConnectionId == connectionId && x.GroupCategory == (int)GroupCategory.AllUsers);
        }

        public static bool IsListContainsAllDevices(int connectionId)
        {
            return intuneGroupsList.Any(x => x.ConnectionId == connectionId && x.GroupCategory == (int)GroupCategory.AllDevices);
        }

        /// <summary>
        /// Commit Intune assignment List in case of cancel operation.
        /// </summary>
        public static void CommitIntuneAssingmentsList()
        {
            intuneGroupsListSavepoint = new List<IntuneAssignmentsModel> (intuneGroupsList);
        }

        /// <summary>
        /// Rollback Intune assignment group in case of cancel operation.
        /// </summary>
        public static void RollbackIntuneAssignmentsList()
        {
            // Before any commit the savepoint is empty, so a rollback then leaves the list empty.
            intuneGroupsList = new List<IntuneAssignmentsModel>(intuneGroupsListSavepoint);
        }

    }
}
