using System.Collections.Generic;
using System.Linq;
using Microsoft.Graph;
using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;

namespace IntunePlugin
{
    /// <summary>
    /// The Graph assignments of an app from the assignment rows as Plugin.Core's IntuneAssignments describes
    /// them: the intent (Available, Required, Uninstall), an included or excluded group, or the
    /// group categories All Devices (1) and All Users (2), which are always included.
    /// </summary>
    public static class AssignmentBuilder
    {
        public const int AllDevices = 1, AllUsers = 2;

        public static List<MobileAppAssignment> Build(IEnumerable<IntuneAssignmentsModel> rows) =>
            rows.Select(IntuneAssignments.ConvertBackToIntuneAssignments).Select(Build).ToList();

        /// <summary>Intent and target (kind and group) of an assignment, to tell one already made.</summary>
        public static string Key(MobileAppAssignment assignment) =>
            $"{assignment.Intent}|{assignment.Target?.ODataType?.TrimStart('#') ?? assignment.Target?.GetType().Name}|{(assignment.Target as GroupAssignmentTarget)?.GroupId}";

        private static MobileAppAssignment Build(IntuneAssignments row)
        {
            DeviceAndAppManagementAssignmentTarget target;
            if (row.GroupCategory == AllDevices)
                target = new AllDevicesAssignmentTarget();
            else if (row.GroupCategory == AllUsers)
                target = new AllLicensedUsersAssignmentTarget();
            else if (row.IsIncluded)
                target = new GroupAssignmentTarget { GroupId = row.GroupObjectID };
            else
                target = new ExclusionGroupAssignmentTarget { GroupId = row.GroupObjectID };

            return new MobileAppAssignment
            {
                Intent = Intent(row.IntentType),
                Target = target,
                Settings = target is ExclusionGroupAssignmentTarget ? null
                    : new Win32LobAppAssignmentSettings { Notifications = Win32LobAppNotification.ShowAll }
            };
        }

        private static InstallIntent Intent(ActionType intent)
        {
            switch (intent)
            {
                case ActionType.Required: return InstallIntent.Required;
                case ActionType.Uninstall: return InstallIntent.Uninstall;
                default: return InstallIntent.Available;
            }
        }
    }
}
