using Welrotec.PatchPublisher.Core.Model.Intune;
using Welrotec.PatchPublisher.Core.Model.SPS;
using Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune;
using Welrotec.PatchPublisher.Views.DistributionSystems.Intune;
using System.Collections.Generic;

namespace Welrotec.PatchPublisher.Views.PatchManagement.Output
{
    /// <summary>
    /// Class is used to build the Intune Assignments models from the configured assignments
    /// </summary>
    public class PackageConfigurationsHelper
    {
        /// <summary>
        /// Method is used to get the Intune Assignments configured in the assignments control
        /// </summary>
        /// <returns></returns>
        public static List<IntuneAssignmentsModel> GetIntuneAssignmentsDetails(IntuneAssignmentsUserControl intuneAssignmentUserControl)
        {
            List<IntuneAssignmentsModel> intuneAssignmentModel = new List<IntuneAssignmentsModel>();

            // A null control or a null ActionTypeUserControlList gives an empty list, never null,
            // so callers can iterate the result without checking.
            if (intuneAssignmentUserControl?.ActionTypeUserControlList == null)
            {
                return intuneAssignmentModel;
            }

            foreach (var unit in intuneAssignmentUserControl.ActionTypeUserControlList)
            {
                // Null units and units with no groups add nothing; the result is every remaining
                // unit's groups flattened into one list, in list order.
                if (unit?.AssignmentGroupsBindingList != null && unit.AssignmentGroupsBindingList.Count > 0)
                {
                    foreach (var assignmentsList in unit.AssignmentGroupsBindingList)
                    {
                        intuneAssignmentModel.Add(Plugin.Core.DistributionSystem.Intune.IntuneAssignments.ConvertToIntuneAssignmentsModel(assignmentsList));
                    }
                }
            }

            return intuneAssignmentModel;
        }

        /// <summary>
        /// Method is used to get the IntuneAssignmentsModel configurations based on the Intune Assignments updated in the connection change
        /// </summary>
        /// <returns></returns>
        public static List<IntuneAssignmentsModel> GetIntuneAssignmentsOnConnectionChanges(List<IntuneAssignments> intuneAssignmentsList)
        {
            List<IntuneAssignmentsModel> intuneAssignmentModel = new List<IntuneAssignmentsModel>();

            // A null list throws NullReferenceException here; an empty list gives an empty result.
            foreach (var unit in intuneAssignmentsList)
            {
                intuneAssignmentModel.Add(Plugin.Core.DistributionSystem.Intune.IntuneAssignments.ConvertToIntuneAssignmentsModel(unit));
            }

            return intuneAssignmentModel;
        }
    }
}
