/*
 * Builds the data-contingency records that describe app-exists, file-exists and registry-exists
 * checks. Each enum choice is turned into its description string through GetDescription. Each of
 * the three internal methods pairs a private criteria builder with a criteria type and with a
 * logical condition that links the record to the next one in a list. App checks take the product
 * code and application version from the task data given to the constructor. File and registry
 * checks take their version, path and identifier from the caller.
 */
using WorkspaceOneConverter.Enums;
using WorkspaceOneConverter.Extensions;
using WorkspaceOneConverter.Models.SVM_Models;
using WorkspaceOneConverter.Models.WorkSpaceOne;

namespace WorkspaceOneConverter.Builders
{
    internal class DataContingencyBuilder
    {
        private readonly SvmTaskData _svmData;

        internal DataContingencyBuilder(SvmTaskData svmData)
        {
            _svmData = svmData;
        }

        /// <summary>
        /// App-exists checks always use the task's ApplicationVersion and ProductCode; the caller
        /// chooses only the comparison and the link to the following record.
        /// </summary>
        internal AppDataContingency GetAppExistsDataContingency(VersionConditionType versionConditionType, LogicalConditionType logicalConditionType)
        {
            return new AppDataContingency()
            {
                AppCriteria = GetAppCriteria(_svmData.ApplicationVersion, versionConditionType),
                CriteriaType = CriteriaType.AppExists.GetDescription(),
                LogicalCondition = logicalConditionType.GetDescription()
            };
        }

        /// <summary>
        /// The criteria type is a parameter here, while the app and registry methods fix their own.
        /// </summary>
        internal FileDataContingency GetFileExistsDataContingency(System.Version version, VersionConditionType condition, string path, CriteriaType criteriaType, LogicalConditionType logicalConditionType)
        {
            var fileCriteria = GetFileCriteria(version, condition, path);
            return new FileDataContingency()
            {
                CriteriaType = criteriaType.GetDescription(),
                FileCriteria = fileCriteria,
                LogicalCondition = logicalConditionType.GetDescription()
            };
        }

        /// <summary>
        /// Registry criteria carry no version numbers; only the comparison type, the identifier and
        /// the key path are set.
        /// </summary>
        internal RegistryDataContingency GetRegistryExistsDataContingency(VersionConditionType condition, string appId, string path, LogicalConditionType logicalConditionType)
        {
            var registryCriteria = GetRegistryCriteria(condition, appId, path);
            return new RegistryDataContingency()
            {
                CriteriaType = CriteriaType.RegistryExists.GetDescription(),
                RegistryCriteria = registryCriteria,
                LogicalCondition = logicalConditionType.GetDescription()
            };
        }

        /// <summary>
        /// All four version parts are copied as they are; System.Version reports -1 for Build or
        /// Revision when it was created with fewer parts, and that -1 passes through unchanged.
        /// </summary>
        private AppCriteria GetAppCriteria(System.Version version, VersionConditionType versionConditionType)
        {
            return new AppCriteria
            {
                ApplicationIdentifier = _svmData.ProductCode,
                VersionCondition = versionConditionType.GetDescription(),
                MajorVersion = version.Major,
                MinorVersion = version.Minor,
                BuildNumber = version.Build,
                RevisionNumber = version.Revision
            };
        }

        /// <summary>
        /// Every file criterion gets the same fixed ModifiedOn value, whatever the input.
        /// </summary>
        private FileCriteria GetFileCriteria(System.Version version, VersionConditionType condition, string path)
        {
            return new FileCriteria
            {
                Path = path,
                VersionCondition = condition.GetDescription(),
                MajorVersion = version.Major,
                MinorVersion = version.Minor,
                BuildNumber = version.Build,
                RevisionNumber = version.Revision,
                ModifiedOn = "2000-01-01"
            };
        }

        private RegistryCriteria GetRegistryCriteria(VersionConditionType condition, string appId, string path)
        {
            return new RegistryCriteria
            {
                ApplicationIdentifier = appId,
                Path = path,
                VersionCondition = condition.GetDescription()
            };
        }
    }
}
