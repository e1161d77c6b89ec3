/*
 * Chooses the deployment-options builder by package kind: VPM packages go to
 * VpmDeploymentOptionsBuilder and all others to SpsDeploymentOptionsBuilder, each built from the
 * same task data.
 */
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOneConverter.Builders
{
    internal class DeploymentOptionsBuilder
    {
        private readonly SvmTaskData _svmData;

        internal DeploymentOptionsBuilder(SvmTaskData svmData)
        {
            _svmData = svmData;
        }

        internal DeploymentOptions GetDeploymentOptions()
        {
            return _svmData.IsVpmPackage ? new VpmDeploymentOptionsBuilder(_svmData).GetDeploymentOptions() : new SpsDeploymentOptionsBuilder(_svmData).GetDeploymentOptions();
        }
    }
}
