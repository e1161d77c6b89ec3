/*
 * Saves the settings by serializing them to snake_case JSON and writing them to the settings file
 * location, with the work done on a thread-pool thread. Progress text goes to the caller through
 * the reportMessage callback. Failures inside the save are logged and come back as a false result.
 * Exceptions that escape to the outer method become a false Response that carries an Error.
 */
namespace Welrotec.PatchPublisher.Controller.Tasks
{
    using System;
    using System.Threading.Tasks;
    using Core;
    using Core.Infra;
    using Core.Settings;
    using Infra;
    using static Welrotec.PatchPublisher.Logging.Logging;

    /// <summary>
    /// SaveTask class have all the logic to save the patch publisher settings
    /// </summary>
    public class PatchPublisherSaveTask
    {
        private const int WaitAfterSaveTime = 1000;

        public async Task<Response<bool>> ExecuteTaskAsync(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            try
            {
                reportMessage("Saving settings started.");

                // SaveSettings catches its own exceptions and returns false, so the catch below
                // handles exceptions from the reportMessage calls and the work around them.
                bool result = await SaveSettings(settings, reportMessage);

                reportMessage(result ? "Finished saving settings." : "Unable to save settings. Please verify logs for more information.");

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

        private async Task<bool> SaveSettings(IPatchPublisherSettings settings, Action<string> reportMessage)
        {
            return await Task.Run(() =>
            {
                try
                {
                    // Settings are serialized as IPatchPublisherSettings with snake_case names; an
                    // empty result returns false before any file is touched.
                    var serializedResult = new JsonService().Serialize<IPatchPublisherSettings>(settings, JsonNamingStrategy.Snake);

                    if (string.IsNullOrEmpty(serializedResult))
                    {
                        return false;
                    }

                    var service = new FileService();

                    // This callback runs on the thread-pool thread, not on the caller's thread.
                    reportMessage("Writing the settings to the json file.");

                    service.WriteJsonToDisk(AppLocator.SettingsLocation, serializedResult);

                    Task.Delay(WaitAfterSaveTime);

                    return true;
                }
                catch (Exception ex)
                {
                    // A serialization or write failure is logged here and reported as false, which
                    // makes ExecuteTaskAsync show its failure message.
                    Logger.LogException(ex);
                    return false;
                }
            });
        }
    }
}
