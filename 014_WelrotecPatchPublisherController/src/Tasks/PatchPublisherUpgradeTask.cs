/*
 * Moves settings from older installs into the JSON settings file and records the running version
 * in the upgrade file. If the current version already equals the recorded one, nothing is done.
 * Otherwise an old-tool install is migrated from its registry values, and the old tool may be
 * uninstalled and its key deleted. Failing that, a 6.1 install whose settings file is not reported
 * as encrypted has its settings rewritten. The version is recorded only when the chosen step
 * succeeds, so a failed step is attempted again on the next run.
 */
namespace Welrotec.PatchPublisher.Controller.Tasks
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Threading.Tasks;
    using Core;
    using Core.Infra;
    using Core.Settings;
    using Core.Upgrade;
    using Extensions;
    using Infra;
    using static Welrotec.PatchPublisher.Logging.Logging;
    using Newtonsoft.Json;

    /// <summary>
    /// UpgradeTask class have all the logic to upgrade the PatchPublisher from old registry to new json approach
    /// </summary>
    public class PatchPublisherUpgradeTask
    {
        /// <summary>
        /// The registry key that is read and, on a full migration, deleted.
        /// </summary>
        private const string OldRootKey = @"Software\Welrotec\SVMPatch";

        public async Task<Response<bool>> ExecuteTaskAsync()
        {
            try
            {
                Logger.Info("Starting upgrade task.");

                // Upgrade logs and catches its own exceptions, so a false result here comes
                // without an Error.
                bool result = await Upgrade();

                Logger.Info(result ? "Finished upgrade Task settings." : "Failed to upgrade registry settings.");

                return new Response<bool>(result);
            }
            catch (Exception ex)
            {
                return new Response<bool>(false)
                {
                    Error = new Error()
                    {
                        Exception = ex,
                        Message = ex.Message
                    }
                };
            }
        }

        private Task<bool> Upgrade()
        {
            return Task.Run(() =>
            {
                try
                {
                    var currentVersion = FileService.GetCurrentVersion();

                    var upgradeVersion = GetUpgradeProductVersion(AppLocator.UpgradeLocation);

                    // Version equality compares every component. The upgrade file holds the
                    // version written by UpdateProductVersion, so after a successful run the two
                    // match and later runs stop here; a missing or unreadable upgrade file gives
                    // 0.0.0.0.
                    if (currentVersion == upgradeVersion)
                    {
                        Logger.Debug("Patch Publisher is already on latest version.");
                        return true;
                    }

                    var result = true;

                    // The old-tool migration comes first. The 6.1 branch runs only when no old
                    // tool is found, the current version is 6.1.x and the settings file is not
                    // reported as encrypted. Any other version goes straight to recording the
                    // version.
                    if (RegistryService.DoesOldToolExists())
                    {
                        result = Version6_0Upgrade();
                    }
                    else if (currentVersion.Major == 6 && currentVersion.Minor == 1 && !(new FileService()).IsFileEncrypted())
                    {
                        result = Version6_1Upgrade();
                    }

                    if (result)
                    {
                        // The version is recorded only after success, so a failed migration is
                        // attempted again on the next run.
                        result = UpdateProductVersion(currentVersion, AppLocator.UpgradeLocation);
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                    return false;
                }
            });

        }

        private bool Version6_0Upgrade()
        {
            try
            {
                //Creates PatchPublisher folder if not exists for upgrade purpose
                if (!RegistryService.CreateRoot())
                {
                    // A failure here is only logged; the migration goes on.
                    Logger.Error($"Unable to create registry key PatchPublisher.");
                }

                var valueNames = RegistryService.GetValueNames(OldRootKey);

                if (valueNames == null)
                {
                    // A null list is logged but still passed to the value lookup.
                    Logger.Error("Invalid Registry SVMPatch.");
                }

                var nameObjectPairs = RegistryService.GetValuesByNames(valueNames, OldRootKey);

                // The registry name/value pairs are mapped onto a new settings object, which then
                // replaces the content of the JSON settings file.
                var patchPublisherSettings = new PatchPublisherSettings(null).MapPatchPublisherSettings(nameObjectPairs);

                var serializedResult = new JsonService().Serialize<IPatchPublisherSettings>(patchPublisherSettings, JsonNamingStrategy.Snake);

                new FileService().WriteJsonToDisk(AppLocator.SettingsLocation, serializedResult);

                var versionName = "Version";

                var currentAssemblyVersionString = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                if (Equals(RegistryService.GetValuesByNames(new[] { versionName }, @"Software\Welrotec\PatchPublisher")[versionName], currentAssemblyVersionString))
                {
                    Logger.Info("Uninstalling the old tool.");

                    // This runs before ClearRegistry; its failures are logged and caught, so the
                    // old key is deleted either way.
                    InvokeOldToolUnInstallerAsync();

                    return ClearRegistry();
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        private bool Version6_1Upgrade()
        {
            try
            {
                var service = new FileService();

                // The settings file is read and written back with the same content through
                // FileService, so whatever WriteJsonToDisk does on writing is applied to the
                // existing settings.
                var jsonString = service.ReadFileFromDisk(AppLocator.SettingsLocation);

                // An empty or missing file fails this branch, which keeps the version from being
                // recorded.
                if (string.IsNullOrEmpty(jsonString))
                {
                    Logger.Error($"Unable to read json file from {AppLocator.SettingsLocation}");
                    return false;
                }

                service.WriteJsonToDisk(AppLocator.SettingsLocation, jsonString);

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        // To avoid reading, writing, and referencing static strings, invoking the uninstaller via msiexec.
        private void InvokeOldToolUnInstallerAsync()
        {
            try
            {
                Logger.Debug($"Invoking uninstaller {AppLocator.SvmPatchToolUnInstaller}");

                // msiexec runs the package at SvmPatchToolUnInstaller with /qn, which shows no
                // user interface; a false return has its error text logged.
                if (!ProcessInvoker.Invoke("msiexec.exe", $@"/i ""{AppLocator.SvmPatchToolUnInstaller}"" /qn", out var errorResponse, Logger))
                {
                    Logger.Error(errorResponse);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private bool ClearRegistry()
        {
            // An exception returns false, which keeps Upgrade from recording the version.
            try
            {
                // Since the uninstaller is running and the SVMPatch folder is deleted,
                // there is no need to check whether extra files exist in the folder before deleting it
                RegistryService.DeleteRegistryKeys(OldRootKey);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Get the product Version number from the upgrade.json file
        /// </summary>
        /// <param name="upgradePath">Path  of upgrade.json</param>
        /// <returns>Return the Version number.</returns>
        public Version GetUpgradeProductVersion(string upgradePath)
        {
            try
            {
                var upgradeJsonString = new FileService().ReadFileFromDisk(upgradePath);

                if (string.IsNullOrEmpty(upgradeJsonString))
                {
                    Logger.Info($"no content for json file  {upgradePath}");
                    return new Version("0.0.0.0");
                }

                var upgradeJson = JsonConvert.DeserializeObject<UpgradeSettings>(upgradeJsonString);

                return new Version(upgradeJson.UpgradeProductVersion);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return new Version("0.0.0.0");
            }
        }

        /// <summary>
        /// Update the product version in the upgrade.json file, and updated the upgrade.json when settings are saved.
        /// </summary>
        /// <param name="version">Current version of patch Publisher</param>
        /// <param name="upgradePath">Path of upgrade.json</param>
        /// <returns>Return true or false after updating the json.</returns>
        public bool UpdateProductVersion(Version version, string upgradePath)
        {
            try
            {
                var json = JsonConvert.SerializeObject(new UpgradeSettings
                {
                    UpgradeProductVersion = version.ToString(),
                    LastModifiedDate = DateTime.Now.ToString()
                }, Newtonsoft.Json.Formatting.Indented);

                File.WriteAllText(upgradePath, json);
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return false;
            }
        }
    }
}
