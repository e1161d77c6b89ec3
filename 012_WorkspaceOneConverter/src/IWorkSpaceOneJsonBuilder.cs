using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOneConverter

{
    /// <summary>
    /// Interface to create json object required for WorkspaceoneSD file
    /// </summary>
    public interface IWorkSpaceOneJsonBuilder
    {
        /// <summary>
        /// Function to build WorkspaceOneAppData object
        /// </summary>
        /// <param name="packageFilePath">Package path</param>
        /// <param name="svmTaskData">SVM task data json</param>
        WorkSpaceOneAppData BuildWorkSpaceOneAppData(string packageFilePath, string svmTaskData);
    }
}
