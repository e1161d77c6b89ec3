/*
 * Maps raw task values onto target settings: folder numbers become environment-variable path
 * prefixes, and architecture keywords become x64 or x86. Also builds the fixed desktop model list
 * and the uninstall options. Unknown keys give an empty string through GetValueFromKey.
 */
using System.Collections.Generic;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOneConverter.Helpers
{
	internal static class WorkSpaceOneHelper
	{
		/// <summary>
		/// Keys are the CSIDL numbers named in the inline comments; 38 gives %PROGRAMFILES%, while
		/// an unlisted key such as 0 gives an empty string.
		/// </summary>
		private static readonly Dictionary<int, string> FilePathDictionary
			= new Dictionary<int, string>()
			{
				{ 26, "%APPDATA%" },//CSIDL_APPDATA
				{ 28, "%LOCALAPPDATA%" },//CSIDL_LOCAL_APPDATA
				{ 36, "%SYSTEMROOT%" },// CSIDL_Windows
				{ 38, "%PROGRAMFILES%" },// CSIDL_PROGRAM_FILES
				{ 40, "%USERPROFILE%" }, //CSIDL_PROFILE
				{ 42, "%PROGRAMFILES(X86)%" }//CSIDL_PROGRAM_FILES(X86)
			};

		/// <summary>
		/// both32and64 maps to x86, the same as only32; a null key gives an empty string because
		/// the lookup's exception is caught.
		/// </summary>
		private static readonly Dictionary<string, string> ArchitectureDictionary = new Dictionary<string, string>()
		{
			{ "only64", "x64" },
			{ "only32", "x86" },
			{ "both32and64", "x86"}
		};

		internal static string GetPathVariable(int pathKey) => FilePathDictionary.GetValueFromKey<int>(pathKey);
		internal static string GetSupportedArchitecture(string key) => ArchitectureDictionary.GetValueFromKey(key);

		/// <summary>
		/// Adds one desktop model built from the constants to the list the SupportedModel
		/// constructor already created; the collection initializer appends rather than replaces.
		/// </summary>
		internal static SupportedModel GetSupportedModel()
		{
			var model = new Model()
			{
				ModelId = Constants.DesktopModelId,
				ModelName = Constants.DesktopModelName
			};
			return new SupportedModel() { Model = { model } };
		}

		/// <summary>
		/// The nested initializer fills the CustomScript that the ApplicationUnInstallProcess
		/// constructor creates; the command comes from the task data, which defaults to
		/// Constants.TempUnInstall.
		/// </summary>
		internal static FilesOptions GetFileOptions(SvmTaskData svmData)
		{
			var applicationUnInstallProcess = new ApplicationUnInstallProcess()
			{
				UseCustomScript = true,
				CustomScript =
				{
					CustomScriptType = Constants.Input,
					UninstallCommand = svmData.UninstallCommandLine
				}
			};
			return new FilesOptions()
			{
				ApplicationUnInstallProcess = applicationUnInstallProcess
			};
		}
	}
}
