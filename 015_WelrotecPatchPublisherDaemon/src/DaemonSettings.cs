/*
 * Loads the daemon settings from a JSON file at the application's settings location and saves them
 * back. Loading logs a configuration error and returns null when the file is absent or does not
 * deserialize; otherwise the deserialized settings load their services through the provider.
 * Saving serializes with camel-case names on a worker thread and reports success as a bool,
 * logging any exception message instead of throwing.
 */
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Infra;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Welrotec.PatchPublisher.Daemon
{
    public static class DaemonSettings
    {
        public static IPatchPublisherSettings LoadSettings(IServiceProvider serviceProvider)
        {
            return LoadSettingsFromJson(serviceProvider);
        }

        static PatchPublisherSettings LoadSettingsFromJson(IServiceProvider serviceProvider)
        {
            if (!File.Exists(AppLocator.SettingsLocation))
            {
                DaemonLogger.Log.ConfigError("Unable to load settings file");
                return null;
            }
            var settings = new JsonService().DeserializeFromDisk<PatchPublisherSettings>(AppLocator.SettingsLocation);
            if (settings == null)
            {
                DaemonLogger.Log.ConfigError("Unable to load settings file. Error while parsing the service.");
                return null;
            }
            // The caller receives the result of LoadServices, not the raw deserialized object.
            return settings.LoadServices(serviceProvider);
        }

        public async static Task<bool> Save(IPatchPublisherSettings settings)
        {
            return await Task.Run(() =>
            {
                try
                {
                    var json = new JsonService().Serialize(settings, JsonNamingStrategy.CamelCase);
                    // An empty serialization result counts as failure and the file is left
                    // unwritten.
                    if (string.IsNullOrEmpty(json))
                        return false;

                    new FileService().WriteJsonToDisk(AppLocator.SettingsLocation, json);
                    return true;
                }
                catch (Exception ex)
                {
                    DaemonLogger.Log.ConfigError(ex.Message);
                    return false;
                }
            });
        }


    }
}
