/*
 * Produces Workspace ONE deployment options for SPS packages: the conditions for installing, the
 * install settings and the criteria that mark an install as complete. The constructor resolves the
 * package paths once into _paths. Both the install conditions and the completion criteria walk
 * that array in order, so each chain of file checks ends on the last resolved path. The completion
 * criteria start with two registry checks keyed by ApplicationUniqueId. Uninstall packages compare
 * against a version whose minor, build and revision parts are raised to 99999.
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
    internal class SpsDeploymentOptionsBuilder
    {
        private readonly SvmTaskData _svmData;
        private readonly DataContingencyBuilder _builder;
        /// <summary>
        /// Each entry is a folder-variable prefix joined to the package's file path, and the array
        /// is fixed for the life of the builder.
        /// </summary>
        private readonly string[] _paths;

        internal SpsDeploymentOptionsBuilder(SvmTaskData svmData)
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
            // Only the first DeviceRestart entry is compared; any other first value gives the
            // do-not-restart setting, and later entries are ignored.
            return _svmData.DeviceRestart.FirstOrDefault().Equals(Constants.DeviceRestartValue) ? Constants.ForceRestart : Constants.DoNotRestart;
        }

        private string GetInstallCommandLine()
        {
            // The package runs by its quoted file name alone, without its directory. Null or empty
            // InstallCommandArgs is filtered out so no trailing space appears; "setup.exe" with
            // "/S" gives "setup.exe" /S.
            var commandParts = new[] { "\"" + Path.GetFileName(_svmData.PackageFilePath) + "\"", _svmData.InstallCommandArgs };
            return string.Join(" ", commandParts.Where(e => !string.IsNullOrEmpty(e)));
        }

        /// <summary>
        /// Each path gets the variable for its first Csidl only, or no prefix when it has none, and
        /// no separator is added. If resolution throws partway, the paths already built are
        /// returned and the rest are dropped.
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
                    // Clearing the builder keeps one entry's prefix from carrying into the next.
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
            var version = _svmData.PackageType == SpsPackageType.Uninstall ? new System.Version(_svmData.ApplicationVersion.Major, 99999, 99999, 99999) : _svmData.ApplicationVersion;
            foreach (var path in _paths)
            {
                // Always-installable packages get no install conditions, and an empty path list
                // also gives an empty list. The last path is linked with End and earlier ones with
                // Or. The test compares string values, so an earlier path equal to the last one
                // also gets End.
                if (!_svmData.IsAlwaysInstallable) dataContingencies.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.LessThan, path, CriteriaType.FileExists, path == _paths.Last() ? LogicalConditionType.End : LogicalConditionType.Or));
            }
            return dataContingencies;
        }

        /// <summary>
        /// Fills the registry key template with ApplicationUniqueId; the Wow64 variant below does
        /// the same with its own template.
        /// </summary>
        private string GetResolvedRegistryPath()
        {
            return string.Format(Constants.RegistryPathTemplate, _svmData.ApplicationUniqueId);
        }

        private string GetResolvedRegistryWow64Path()
        {
            return string.Format(Constants.RegistryWow64PathTemplate, _svmData.ApplicationUniqueId);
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
            criteriaList.Add(_builder.GetRegistryExistsDataContingency(VersionConditionType.EqualTo, _svmData.ApplicationUniqueId, GetResolvedRegistryPath(), LogicalConditionType.Or));
            // The Wow64 registry check closes the chain when there are no file paths; otherwise
            // the file checks below continue it.
            criteriaList.Add(_builder.GetRegistryExistsDataContingency(VersionConditionType.EqualTo, _svmData.ApplicationUniqueId, GetResolvedRegistryWow64Path(), _paths.Length == 0 ? LogicalConditionType.End : LogicalConditionType.Or));
            var version = _svmData.PackageType == SpsPackageType.Uninstall ? new System.Version(_svmData.ApplicationVersion.Major, 99999, 99999, 99999) : _svmData.ApplicationVersion;
            foreach (var path in _paths)
            {
                // An uninstall package counts as complete when the file's version is greater than
                // the raised version.
                if (_svmData.PackageType == SpsPackageType.Uninstall)
                    criteriaList.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.GreaterThan, path, CriteriaType.FileExists, path == _paths.Last() ? LogicalConditionType.End : LogicalConditionType.Or));
                else
                {
                    // The GreaterThan check is always linked with Or, so End falls only on the
                    // EqualTo check of the last path that follows it.
                    if (_svmData.IsAlwaysInstallable) criteriaList.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.GreaterThan, path, CriteriaType.FileExists, LogicalConditionType.Or));
                    criteriaList.Add(_builder.GetFileExistsDataContingency(version, VersionConditionType.EqualTo, path, CriteriaType.FileExists, path == _paths.Last() ? LogicalConditionType.End : LogicalConditionType.Or));
                }
            }
            return criteriaList;
        }
    }
}
