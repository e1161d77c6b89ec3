/*
 * Parses task JSON into SvmTaskData, stamps it with the caller's package path, and passes it to
 * the workflow builder factory inside a new WorkFlowContext.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using WorkspaceOneConverter.Builders.WorkFlows;
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter.Helpers
{
	internal static class JsonHelper
	{
		internal static SvmTaskData GetSvmTaskData(string packageFilePath, string svmTaskData)
		{
			var svmData = GetJsonData<SvmTaskData>(svmTaskData, "");
			svmData.PackageFilePath = packageFilePath;
			return svmData;
		}

		internal static WorkFlow GetWorkFlow(SvmTaskData data)
					=> WorkFlowBuilderFactory.GetWorkFlow(new WorkFlowContext()
					{
						SvmTaskData = data
					});

		/// <summary>
		/// With no node name, the whole string is deserialized; otherwise only the named top-level
		/// property is, e.g. node "data" in {"data":{...}}. Any parse error or a missing node
		/// returns default(T), which is null for classes.
		/// </summary>
		internal static T GetJsonData<T>(string packageJson, string jsonNode = "")
		{
			try
			{
				return string.IsNullOrEmpty(jsonNode)
										? JsonConvert.DeserializeObject<T>(packageJson)
										: JObject.Parse(packageJson).GetValue(jsonNode).ToObject<T>();
			}
			catch (Exception)
			{
				return default;
			}
		}
	}
}
