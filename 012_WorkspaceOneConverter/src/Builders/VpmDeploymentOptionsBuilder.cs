/*
 * Produces Workspace ONE deployment options for VPM packages. It has the same structure as the SPS
 * builder, but it uses no registry checks and does not raise the version for uninstalls. The
 * constructor resolves the package paths once into _paths. Install conditions and completion
 * criteria both walk that array and end their chains on its last entry. MSI packages install
 * through msiexec, and an app-exists check on the task's product code marks them complete, placed
 * before any file checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WorkspaceOneConverter.Enums;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Helpers;
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOneConverter.Builders
{
    internal class VpmDeploymentOptionsBuilder
    {
        private readonly SvmTaskData _svmData;
        private readonly DataContingencyBuilder _builder;
        private readonly string[] _paths;

        internal VpmDeploymentOptionsBuilder(SvmTaskData svmData)
        {
            _svmData = svmData;
            _builder = new DataContingencyBuilder(_svmData);
            _paths = GetResolvedPackagePaths(_svmData.PackagePaths).ToArray();
        }

        internal DeploymentOptions GetDeploymentOptions()
        {
            return new DeploymentOptions()
            {
                WhenToInstall = GetWhenToInstallOptions(),
                HowToInstall = GetHowToInstallOptions(),
                WhenToCallInstallComplete = GetWhenToCallInstallCompleteOptions()
            };
        }

        private HowToInstall GetHowToInstallOptions()
        {
            return new HowToInstall
            {
                InstallContext = Constants.Device,
                DeviceRestart = GetRestartValue(),
                RetryCount = Constants.RetryCount,
                RetryIntervalInMinutes = Constants.RetryIntervalInMinutes,
                InstallTimeoutInMinutes = Constants.InstallTimeoutInMinutes,
                InstallCommand = GetInstallCommandLine(),
                AdminPrivileges = true

            };
        }

        private string GetRestartValue()
        {
            // Only the first DeviceRestart entry decides whether a restart is forced.
            return _svmData.DeviceRestart.FirstOrDefault().Equals(Constants.DeviceRestartValue) ? Constants.ForceRestart : Constants.DoNotRestart;
        }

        private string GetInstallCommandLine()
        {
            // Null or empty InstallCommandArgs is dropped so the command has no trailing space.
            var commandParts = new[] { GetInstallCommand(), _svmData.InstallCommandArgs };
            return string.Join(" ", commandParts.Where(e => !string.IsNullOrEmpty(e)));
        }

        private string GetInstallCommand()
        {
            // The extension test ignores case. For C:\pkg\App.MSI the command is msiexec.exe /i
            // "App.MSI", and any other file runs as its quoted file name without its directory.
            return Path.GetExtension(_svmData.PackageFilePath).Equals(".msi", StringComparison.OrdinalIgnoreCase) ? "msiexec.exe /i \"" + Path.GetFileName(_svmData.PackageFilePath) + "\"" : "\"" + Path.GetFileName(_svmData.PackageFilePath) + "\"";
        }

        /// <summary>
        /// Each path is prefixed with the variable for its first Csidl, or with nothing. If an
        /// exception occurs, the paths built so far are returned.
        /// </summary>
        private IEnumerable<string> GetResolvedPackagePaths(IList<PackagePath> paths)
        {
            var additionalPaths = new List<string>();
            try
            {
                var pathBuilder = new StringBuilder();
                foreach (var path in paths)
                {
                    var hasCsidl = path.Csidls.Any();
                    pathBuilder.Append(hasCsidl ? WorkSpaceOneHelper.GetPathVariable(path.Csidls.First()) : string.Empty);
                    additionalPaths.Add(pathBuilder + path.FilePath);
                    pathBuilder.Clear();
                }
                return additionalPaths;
            }
            catch (Exception)
            {
                return additionalPaths;
            }
        }

        private WhenToInstall GetWhenToInstallOptions()
        {
            return new WhenToInstall() { DataContingencies = GetDataContingencies() };
        }

        private IList<IDataContingency> GetDataContingencies()
        {
            var dataContingencies = new List<IDataContingency>();
            // Unlike the SPS builder, the task's version is used as is, even for uninstalls.
            var version = _svmData.ApplicationVersion;
            foreach (var path in _paths)
            {
                // Always-installable packages skip this entirely. The last path is linked with End
                // and earlier ones with Or.
                if (!_svmData.IsAlwaysInstallable) dataContingencies.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.LessThan, path, CriteriaType.FileExists, path == _paths.Last() ? LogicalConditionType.End : LogicalConditionType.Or));
            }
            return dataContingencies;
        }

        private WhenToCallInstallComplete GetWhenToCallInstallCompleteOptions()
        {
            return new WhenToCallInstallComplete
            {
                CriteriaList = GetCriteriaList(),
                IdentifyApplicationBy = Constants.DefiningCriteria,
                UseAdditionalCriteria = true
            };
        }

        private IList<IDataContingency> GetCriteriaList()
        {
            var criteriaList = new List<IDataContingency>();
            var version = _svmData.ApplicationVersion;
            // Only MSI packages get an app-exists check. A non-MSI package with no paths therefore
            // gets an empty criteria list, and with no paths the app check itself closes the chain
            // with End.
            if (Path.GetExtension(_svmData.PackageFilePath).ToLower() == ".msi")
                criteriaList.Add(_builder.GetAppExistsDataContingency(VersionConditionType.EqualTo, _paths.Length == 0 ? LogicalConditionType.End : LogicalConditionType.Or));
            foreach (var path in _paths)
            {
                // GreaterThan is linked with Or, so End lands only on the EqualTo check of the
                // last path.
                if (_svmData.IsAlwaysInstallable) criteriaList.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.GreaterThan, path, CriteriaType.FileExists, LogicalConditionType.Or));
                criteriaList.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.EqualTo, path, CriteriaType.FileExists, path == _paths.Last() ? LogicalConditionType.End : LogicalConditionType.Or));
            }
            return criteriaList;
        }
    }
}
