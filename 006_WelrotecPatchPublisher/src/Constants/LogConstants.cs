namespace Welrotec.PatchPublisher.Constants
{
    /// <summary>
    /// LogConstants
    /// </summary>
    internal static class LogConstants
    {
        /// <summary>
        /// Loading metadata
        /// </summary>
        internal const string LoadingMetadata = "Loading metadata.";

        /// <summary>
        /// Preparing View Models
        /// </summary>
        internal const string PreparingViewModels = "Building view models for selected package.";

        /// <summary>
        /// Preparing Data Models.
        /// </summary>
        internal const string PreparingDataModels = "Building data models for selected package.";

        /// <summary>
        /// Preparing the views.
        /// </summary>
        internal const string PreparingViews = "Preparing views for selected package.";

        /// <summary>
        /// ToolUpgradeExecuting
        /// </summary>
        internal const string ToolUpgradeExecuting = "Executing Tool Upgrade.";

        /// <summary>
        /// ToolUpgradeCompleted
        /// </summary>
        internal const string ToolUpgradeCompleted = "Completed Tool Upgrade.";

        /// <summary>
        /// PreparingDataForSave
        /// </summary>
        internal const string PreparingDataForSave = "Preparing data for save.";

        /// <summary>
        /// PrefSaved
        /// </summary>
        internal const string PrefSaved = "Preferences saved successfully.";

        /// <summary>
        /// PrefError
        /// </summary>
        internal const string PrefError = "Error while saving preferences.";

        /// <summary>
        /// OutputLocation
        /// </summary>
        internal const string OutputLocationWarning = "Output location is not configured. Please configure a valid output location.";

        /// <summary>
        /// CaptionWarning
        /// </summary>
        internal const string CaptionWarning = "Warning!";

        /// <summary>
        /// CaptionError
        /// </summary>
        internal const string CaptionError = "Error!";

        /// <summary>
        /// LicenseCaptionInfo
        /// </summary>
        internal const string LicenseCaptionInfo = "License not active";

        /// <summary>
        ///  Command 'Click here to open detailed log file.'
        /// </summary>
        internal const string LogFileHere = "Click here to open detailed log file.";
        /// <summary>
        /// IntuneMigrationStarted
        /// </summary>
        internal const string IntuneMigrationStarted = "All Local Intune connections migration started";
        /// <summary>
        /// IntuneMigrationCompleted
        /// </summary>
        internal const string IntuneMigrationCompleted = "All Local Intune connections migrated to server";
        /// <summary>
        /// IntuneMigrationFailed
        /// </summary>
        internal const string IntuneMigrationFailed = "Local Intune connections migration failed";
    }
}
