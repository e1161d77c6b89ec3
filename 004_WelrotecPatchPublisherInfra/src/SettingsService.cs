/*
 * Loads and saves the application settings by combining JsonService and FileService. Loading runs
 * on the thread pool, creates an empty settings file if needed, and deserializes it. When the
 * content is empty or reading fails, it falls back to PatchPublisherSettings built with null.
 * Saving serializes with camel-case names and writes encrypted JSON, blocking the caller until the
 * write task ends.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Welrotec.PatchPublisher.Core.Infra;
using Welrotec.PatchPublisher.Core.Settings;
using Welrotec.PatchPublisher.Logging;

namespace Welrotec.PatchPublisher.Infra
{
    public class SettingsService : ISettingsService
    {
        private readonly IJsonService jsonService;
        private readonly IFileService fileService;

        public SettingsService()
        {
            jsonService = new JsonService();
            fileService = new FileService();
        }

        public async Task<IPatchPublisherSettings> GetSettingsAsync()
        {
            return await Task.Run(() =>
            {
                try
                {
                    if (!File.Exists(AppLocator.SettingsLocation))
                    {
                        File.Create(AppLocator.SettingsLocation).Dispose();
                    }

                    return GetSettings();

                }
                catch (Exception ex)
                {
                    Logging.Logging.Logger.Error($"Error while reading settings. {ex}");

                    return new PatchPublisherSettings(null);
                }
            });
        }

        private PatchPublisherSettings GetSettings()
        {
            // Empty content deserializes to null, which is replaced here by default settings.
            return jsonService.DeserializeFromDisk<PatchPublisherSettings>(AppLocator.SettingsLocation) ??
                   new PatchPublisherSettings(null);
        }

        public bool SaveSettings(IPatchPublisherSettings settings)
        {
            if (settings is null)
                return false;

            try
            {
                // Wait blocks the caller. A write failure surfaces as an AggregateException, which
                // is logged and turned into false.
                Task.Run(() =>
                {
                    var serializedData = jsonService.Serialize(settings, JsonNamingStrategy.CamelCase);
                    fileService.WriteJsonToDisk(AppLocator.SettingsLocation, serializedData);

                }).Wait();
                return true;
            }
            catch (Exception ex)
            {
                Logging.Logging.Logger.Error($"Error while saving settings. {ex}");
                return false;
            }
        }
    }
}
