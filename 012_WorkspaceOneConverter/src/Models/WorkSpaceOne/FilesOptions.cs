/*
 * File-related options: a list of transform files and the uninstall process. The constructors
 * pre-create the transform list, the uninstall process and its custom script, so
 * WorkSpaceOneHelper.GetFileOptions can fill the script fields in place. Transform entries and the
 * uninstall process have internal constructors, so only this assembly creates them. Transform
 * entries cannot be changed once built.
 */
using System.Collections.Generic;

namespace WorkspaceOneConverter.Models.WorkSpaceOne
{
	public class FilesOptions
	{
		public FilesOptions()
		{
			AppTransformsList = new List<AppTransformsList>();
			ApplicationUnInstallProcess = new ApplicationUnInstallProcess();
		}

		public List<AppTransformsList> AppTransformsList { get; set; }

		public ApplicationUnInstallProcess ApplicationUnInstallProcess { get; set; }
	}

	public class AppTransformsList
	{
		internal AppTransformsList(string fileName, string blobId)
		{
			TransformFileName = fileName;
			TransformBlobId = blobId;
		}
		public string TransformFileName { get; }
		public string TransformBlobId { get; }
	}

	public class ApplicationUnInstallProcess
	{
		internal ApplicationUnInstallProcess()
		{
			CustomScript = new CustomScript();
		}
		public bool UseCustomScript { get; set; }
		public CustomScript CustomScript { get; set; }
	}

	public class CustomScript
	{
		public string CustomScriptType { get; set; }
		public string UninstallCommand { get; set; }
	}
}
