/*
 * Deployment settings grouped into when to install, how to install, and when to report the install
 * as complete. The constructors create each group and both contingency lists, so callers can add
 * entries without null checks. The lists accept any IDataContingency: app, file and registry
 * contingencies, or RegistryCriteria directly.
 */
using System.Collections.Generic;

namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class DeploymentOptions
	{
		public DeploymentOptions()
		{
			HowToInstall = new HowToInstall();
			WhenToInstall = new WhenToInstall();
			WhenToCallInstallComplete = new WhenToCallInstallComplete();
		}

		public WhenToInstall WhenToInstall { get; set; }
		public HowToInstall HowToInstall { get; set; }
		public WhenToCallInstallComplete WhenToCallInstallComplete { get; set; }
	}

	public class WhenToInstall
	{
		public WhenToInstall()
		{
			DataContingencies = new List<IDataContingency>();
		}
		public IList<IDataContingency> DataContingencies { get; set; }
	}

	public class HowToInstall
	{
		public string InstallContext { get; set; }
		public string InstallCommand { get; set; }
		/// <summary>
		/// Held as a string, whereas the task data carries special_handlers as a long array.
		/// </summary>
		public string DeviceRestart { get; set; }
		public int RetryCount { get; set; }
		public int RetryIntervalInMinutes { get; set; }
		public int InstallTimeoutInMinutes { get; set; }
		public bool AdminPrivileges { get; set; }
	}

	public class WhenToCallInstallComplete
	{
		public WhenToCallInstallComplete()
		{
			CriteriaList = new List<IDataContingency>();
		}
		public bool UseAdditionalCriteria { get; set; }

		public string IdentifyApplicationBy { get; set; }

		public IList<IDataContingency> CriteriaList { get; set; }
	}
}
