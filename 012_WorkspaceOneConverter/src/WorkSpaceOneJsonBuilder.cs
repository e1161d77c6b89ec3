/*
 * Entry point: parses the task JSON together with the package path through JsonHelper, then
 * converts the result into the application record with GetWorkSpaceOneAppData. The service
 * provider is optional and defaults to null.
 */
using System;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Helpers;
using WorkspaceOneConverter.Models.WorkFlows;

namespace WorkspaceOneConverter
{
	public class WorkSpaceOneJsonBuilder : IWorkSpaceOneJsonBuilder
	{
		private readonly IServiceProvider _services;

		public WorkSpaceOneJsonBuilder(IServiceProvider services = default)
		{
			_services = services;
		}

		public Models.WorkSpaceOne.WorkSpaceOneAppData BuildWorkSpaceOneAppData(string packageFilePath, string svmTaskData)
		{
			return JsonHelper.GetSvmTaskData(packageFilePath, svmTaskData)
							.GetWorkSpaceOneAppData();
		}
	}
}
