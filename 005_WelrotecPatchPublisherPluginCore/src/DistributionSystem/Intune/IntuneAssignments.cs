/*
 * Editable Intune group assignment row, with static converters to and from IntuneAssignmentsModel
 * and a helper that prunes included groups from a bound list.
 */
using Welrotec.PatchPublisher.Core.Model;
using Welrotec.PatchPublisher.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Welrotec.PatchPublisher.Core.Model.Intune;

namespace Welrotec.PatchPublisher.Plugin.Core.DistributionSystem.Intune
{
	public class IntuneAssignments
	{
		public int ConnectionId { get; set; }
		public ActionType IntentType { get; set; }
		public String GroupObjectID { get; set; }
		public String GroupName { get; set; }
		public int GroupCategory { get; set; }
		public bool IsIncluded { get; set; }
		public String Availability { get; set; }
		public String InstallationDeadline { get; set; }

		/// <summary>
		/// Removes every included assignment except those named allDevices or allUsers, while
		/// excluded rows stay. ToList copies the matches first, since removing from bindingList
		/// while enumerating it would throw.
		/// </summary>
		public static void ClearIncludedExceptAllDevices(BindingList<IntuneAssignments> bindingList, string allDevices, string allUsers)
		{
			foreach (var item in bindingList.Where(item => item.GroupName != allDevices && item.GroupName != allUsers).ToList())
			{
				if (item.IsIncluded)
				{
					bindingList.Remove(item);
				}
			}
		}

		public static IntuneAssignmentsModel ConvertToIntuneAssignmentsModel(IntuneAssignments assignments)
		{
			// IsIncluded becomes 1 or 0 and the enum intent becomes its int; Availability and
			// InstallationDeadline have no model field and are dropped.
			return new IntuneAssignmentsModel()
			{
				ConnectionId = assignments.ConnectionId,
				Intent = (int)assignments.IntentType,
				GroupIncludeExclude = assignments.IsIncluded ? 1 : 0,
				GroupName = assignments.GroupName,
				GroupId = assignments.GroupObjectID,
				GroupCategory = assignments.GroupCategory
			};
		}

		public static IntuneAssignments ConvertBackToIntuneAssignments(IntuneAssignmentsModel assignmentsModel)
		{
			// Any GroupIncludeExclude other than 1 reads as excluded, and both schedule fields
			// come back as "As soon as possible" whatever they held before.
			return new IntuneAssignments
			{
				ConnectionId = assignmentsModel.ConnectionId,
				IntentType = (ActionType)assignmentsModel.Intent,
				IsIncluded = assignmentsModel.GroupIncludeExclude == 1,
				GroupName = assignmentsModel.GroupName,
				GroupObjectID = assignmentsModel.GroupId,
				GroupCategory = assignmentsModel.GroupCategory,
				Availability = "As soon as possible",
				InstallationDeadline = "As soon as possible"
			};
		}
	}
}
